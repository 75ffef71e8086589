using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// DB Access for Table NCMANUFACTURER
    /// </summary>
    public class NcDbNCMANUFACTURER : NcDbNCMANUFACTURERBase
    {

        #region Konstruktor

        /// <summary>
        /// Contructor for NcDbNCMANUFACTURER
        /// </summary>
        /// <param name="pSQLInterface"></param>
        public NcDbNCMANUFACTURER(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Löscht den angeliferten Hersteller in der Datenbank.
        /// </summary>
        /// <param name="pDoManufacturer"></param>
        internal void Delete(NcDoNCMANUFACTURER pDoManufacturer)
        {
            // A null object or an empty code deletes nothing. This prevents running the delete
            // without a key.
            if (pDoManufacturer == null || string.IsNullOrEmpty(pDoManufacturer.Code))
                return;

            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCMANUFACTURER\" WHERE \"Code\" = @Code";
            // The code is bound as a parameter, so at most the rows with exactly this code are
            // removed.
            SQLInterface.ParameterHinzufuegen("@Code", pDoManufacturer.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        /// <summary>
        /// Speichert den angelieferten Data-Object des Herstellers in der Datenbank.
        /// Ist der Code nicht besetzt wird dieser erzeugt.
        /// Beim Erzeugen wird auch der "Name" auf den erzeugten Code gesetzt.
        /// </summary>
        /// <param name="pManufacturer"></param>
        internal void Save(NcDoNCMANUFACTURER pManufacturer)
        {
            // An empty or null code means the record is new. A null object throws here.
            if (string.IsNullOrEmpty(pManufacturer.Code))
            {
                string newCode = NcTableCodeGenerator.NewCode("NCMANUFACTURER");
                // The generated code is also used as the name. Both are set before Insert so that
                // the inserted row carries them.
                pManufacturer.Code = newCode;            
                pManufacturer.Name = newCode;

                Insert(pManufacturer);
            }
            else
            {
                // An existing code always goes through Update, even if the row no longer exists in
                // the table.
                Update(pManufacturer);
            }
        }

        #endregion

    }
}
