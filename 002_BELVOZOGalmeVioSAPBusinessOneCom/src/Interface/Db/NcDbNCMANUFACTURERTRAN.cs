/*
 * Adds delete and save operations for manufacturer translation rows to the inherited
 * NcDbNCMANUFACTURERTRANBase, running them through its SQLInterface. Save treats an empty Code as
 * a new row and generates a code before inserting; otherwise it updates by Code.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

    public class NcDbNCMANUFACTURERTRAN : NcDbNCMANUFACTURERTRANBase
    {
        public NcDbNCMANUFACTURERTRAN(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        /// <summary>
        /// Does nothing for a null object or an empty Code, so no DELETE is ever issued without a
        /// key.
        /// </summary>
        internal void Delete(NcDoNCMANUFACTURERTRAN pDoManufacturerTran)
        {
            if (pDoManufacturerTran == null || string.IsNullOrEmpty(pDoManufacturerTran.Code))
            {
                return;
            }

            this.SQLInterface.SQLAnweisung = "DELETE FROM \"@NCMANUFACTURERTRAN\" WHERE \"Code\" = @Code";
            this.SQLInterface.ParameterHinzufuegen("@Code", pDoManufacturerTran.Code);
            this.SQLInterface.SQLBefehlAusfuehren(false);
        }

        /// <summary>
        /// Removes every translation row whose U_ManufacturerCode equals the manufacturer's Code; a
        /// null manufacturer or empty Code returns without a command.
        /// </summary>
        internal void DeleteAllFromManufacturer(NcDoNCMANUFACTURER pDoManufacturer)
        {
            if (pDoManufacturer == null || string.IsNullOrEmpty(pDoManufacturer.Code))
            {
                return;
            }

            this.SQLInterface.SQLAnweisung = "DELETE FROM \"@NCMANUFACTURERTRAN\" WHERE \"U_ManufacturerCode\" = @ManufacturerCode";
            this.SQLInterface.ParameterHinzufuegen("@ManufacturerCode", pDoManufacturer.Code);
            this.SQLInterface.SQLBefehlAusfuehren(false);
        }

        /// <summary>
        /// A null argument throws NullReferenceException on the Code check, unlike the Delete
        /// methods.
        /// </summary>
        internal void Save(NcDoNCMANUFACTURERTRAN pManufacturerTran)
        {
            if (string.IsNullOrEmpty(pManufacturerTran.Code))
            {
                // The generated code becomes both Code and Name before the insert.
                var code = NcTableCodeGenerator.NewCode("NCMANUFACTURERTRAN");
                pManufacturerTran.Code = code;
                pManufacturerTran.Name = code;
                this.Insert(pManufacturerTran);
            }
            else
            {
                this.Update(pManufacturerTran);
            }
        }
    }
}
