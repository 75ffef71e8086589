/*
 * Adds a name and a linked measurement to the base record and formats the value with that
 * measurement for display.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    using SAPbobsCOM;

    #region NcDoNCUNITOFMEASUREVAL

    public class NcDoNCUNITOFMEASUREVAL : NcDoNCUNITOFMEASUREVALBase
    {

        #region Custom Fields

        /// <summary>
        /// These plain auto-properties leave Modified untouched when set.
        /// </summary>
        public string UnitValueName { get; set; }
        public NcDoNCUNITOFMEASUREMENT UnitOfMeasurement { get; set; }
        #endregion

        public override string ToString()
        {
            // UValue 3 and Title "kg" give "3 kg"; without a linked measurement a fixed error text
            // is returned.
            if(this.UnitOfMeasurement != null)
                return $"{this.UValue} {this.UnitOfMeasurement.Title}";

            return "Fehlerhafte Mengeneinheit!";
        }
    }

    #endregion

}
