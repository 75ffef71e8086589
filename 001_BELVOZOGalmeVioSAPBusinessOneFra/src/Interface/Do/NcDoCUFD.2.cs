namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    /// <summary>
    /// Empty subclass of NcDoCUFDBase; the data access layer creates and returns this type for CUFD
    /// rows.
    /// </summary>
    public class NcDoCUFD : NcDoCUFDBase
    {
    }
}
