using System;
using System.Globalization;
using System.Reflection;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbouiCOM.Framework;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View
{
    /// <summary>
    /// Editor für den Wert einer Eigenschaft eines ViewModels: zeigt den aktuellen Wert, wandelt
    /// die Eingabe mit OK in den angegebenen Typ und schreibt sie in die Eigenschaft zurück.
    /// Zahlen mit Punkt, Datum als JJJJ-MM-TT (wie die Bindings).
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcEditorV", "View/NcEditorV.b1f")]
    class NcEditorV : NcUserFormBase
    {
        #region VARIABLEN
        private NcBaseVM mVM;
        private PropertyInfo mPropertyInfo;
        private Type mTyp;
        #endregion

        /// <summary>
        /// Erstellt den Editor für die Eigenschaft pPropertyName von pVM; pTyp ist der Typ, in den
        /// die Eingabe gewandelt wird (string, int, double, DateTime).
        /// </summary>
        public NcEditorV(NcBaseVM pVM, string pPropertyName, Type pTyp)
        {
            mVM = pVM;
            mPropertyInfo = pVM.GetType().GetProperty(pPropertyName);
            mTyp = pTyp;

            etxtWert.Value = NcBindingHelper.GetBoDataTypeStringValueOfVMProperty(mTyp, mPropertyInfo.GetValue(mVM)) ?? string.Empty;
        }

        #region Controls
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.etxtWert = ((SAPbouiCOM.EditText)(this.GetItem("Item_1").Specific));
            this.btnOk = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            this.btnOk.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.btnOk_ClickAfter);
            this.btnAbbrechen = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnAbbrechen.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.btnAbbrechen_ClickAfter);
        }

        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.EditText etxtWert;
        private SAPbouiCOM.Button btnOk;
        private SAPbouiCOM.Button btnAbbrechen;

        public override void OnInitializeFormEvents()
        {
        }
        #endregion

        /// <summary>
        /// Übernimmt die Eingabe in die Eigenschaft und schließt; eine ungültige Eingabe wird in
        /// der Statusleiste gemeldet und das Fenster bleibt offen.
        /// </summary>
        private void btnOk_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            object tmpWert;
            try
            {
                tmpWert = WertUmwandeln(etxtWert.Value);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException)
            {
                Framework.General.NcEnvironment.SboApp.SetStatusBarMessage(string.Format("Ungültiger Wert \"{0}\": {1}", etxtWert.Value, ex.Message), SAPbouiCOM.BoMessageTime.bmt_Short, true);
                return;
            }

            mPropertyInfo.SetValue(mVM, tmpWert);
            CloseView();
        }

        private void btnAbbrechen_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            CloseView();
        }

        /// <summary>
        /// Wandelt den eingegebenen Text in den Zieltyp; für Zahlen ist nur der Punkt als
        /// Dezimaltrenner erlaubt (z. B. "1,5" ist ungültig, nicht 15).
        /// </summary>
        private object WertUmwandeln(string pText)
        {
            if (mTyp == typeof(string))
            {
                return pText;
            }
            if (mTyp == typeof(double))
            {
                return double.Parse(pText, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(pText, mTyp, CultureInfo.InvariantCulture);
        }
    }
}
