/*
 * Small progress window for a migration run. It is created with the total number of items, then
 * hidden and positioned in its constructor. ZaehlerStandSetzen writes the current count into the
 * second label. Each time the form becomes visible, Form_VisibleAfter repeats the positioning, and
 * it logs rather than throws if that fails.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using SAPbouiCOM.Framework;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.NcMigrationZaehlerStand", "View/Datenuebernahme/NcMigrationZaehlerStand.b1f")]
    internal class NcMigrationZaehlerStand : NcUserFormBase
    {
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.StaticText StaticText1;

        #region Datenbindungen

        #region Events

        #endregion 
        #endregion

        #region Initialisierungen

        public override void OnInitializeComponent()
        {

            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.StaticText0.Item.FontSize = 10;
            this.StaticText0.Caption = "Migration wird ausgeführt:";
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.StaticText1.Item.FontSize = 10;
            OnCustomInitialize();

        }

        public override void OnInitializeFormEvents()
        {
            VisibleAfter += Form_VisibleAfter;
        }

        private void OnCustomInitialize()
        {


        }

        #endregion

        /// <summary>
        /// Total item count given to the constructor, used as the denominator of the counter text.
        /// </summary>
        int mItemsCount;
        public NcMigrationZaehlerStand (int pItemsCount)
        {
            this.UIAPIRawForm.Visible = false;
            mItemsCount = pItemsCount;
            // The form is centred horizontally and placed at one third of the height. For a
            // 1200×900 desktop and a 400×300 form, Left is 400 and Top is 200.
            this.UIAPIRawForm.Left = (SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Width - this.UIAPIRawForm.Width) / 2;
            this.UIAPIRawForm.Top = Convert.ToInt32((SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Height - this.UIAPIRawForm.Height) / 3);
        }

        public void ZaehlerStandSetzen(int pItemCounter)
        {
            // The leading line break pushes the text to a second line. For counter 5 of 20 items
            // it shows "Artikel 5/20".
            StaticText1.Caption = $"{Environment.NewLine}Artikel {pItemCounter}/{mItemsCount}";
        }

        private void Form_VisibleAfter(SAPbouiCOM.SBOItemEventArg pVal)
        {
            try
            {
                // Same calculation as in the constructor, done again now that the form is shown.
                this.UIAPIRawForm.Left = (SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Width - this.UIAPIRawForm.Width) / 2;
                this.UIAPIRawForm.Top = Convert.ToInt32((SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Height - this.UIAPIRawForm.Height) / 3);
            }
            catch (Exception ex)
            {
                Framework.General.NcEnvironment.Log.Error(ex, "Fehler beim Zentrieren des Fensters: {0}", ex.Message);
            }
                
        }
    }
}
