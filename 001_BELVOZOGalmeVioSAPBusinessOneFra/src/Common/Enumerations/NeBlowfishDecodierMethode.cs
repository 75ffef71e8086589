namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    /// <summary>
    /// Values are spaced by 10, leaving room between the modes.
    /// </summary>
    public enum NeBlowfishDecodierMethode
    {
        /// <summary>
        /// Cipher Block Chaining
        /// </summary>
        cbc = 10,
        /// <summary>
        /// Electronic Codebook
        /// </summary>
        ecb = 20,
        /// <summary>
        /// Cipher Feedback
        /// </summary>
        cfb = 30
    }
}
