/*
 * Declares an SQL provider contract with calls for connection data and connection state, three
 * transaction calls, an SQLAnweisung property with named parameters, a query returning a
 * DataTable, command runs returning a Boolean, and batching start, stop and statement retrieval.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface
{
    using System;
    using System.Data;

    public interface NiSQLAnbieter
    {
        DataTable SQLAbfrageAusfuehren();

        Boolean SQLBefehlAusfuehren(Boolean pIsBatching = false);

        Boolean SQLBefehlAusfuehren(String pSQLStatement);

        void TransaktionStarten();

        void TransaktionBestaetigen();

        void TransaktionAbbrechen();

        void VerbindungOeffnen();

        void VerbindungBeenden();

        void VerbindungsdatenSetzen(String VerbindungsString);

        void ParameterHinzufuegen(String pParameterName, Object pParameterWert);

        String ParameterErsetzen(String pSQLStatement);

        String SQLAnweisung
        {
            get;
            set;
        }

        void StartBatching();

        void StopBatching();

        String GetSQLStatementBatching();
    }
}
