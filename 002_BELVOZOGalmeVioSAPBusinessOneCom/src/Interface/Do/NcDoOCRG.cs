namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// UDO für die DO Schicht der Businesspartnerstammgruppe.
    /// </summary>
    public class NcDoOCRG : NcDoOCRGBase
    {
        /// <summary>
        /// GroupName.
        /// </summary>
        public override string ToString()
        {
            // Shows the group name, which is null until it is set.
            return GroupName;
        }
    }
}
