/*
 * Reads SAP Business One item master rows from table OITM and turns them into NcDoOITM objects.
 * The static column list selects every column under a quoted alias of the form "OITM.<Column>".
 * STANDARD_SELECT_STATEMENT joins that list with TABLE_NAME into one SELECT. FillDOs maps each
 * alias in a returned DataTable back to the NcDoOITMBase property of the same name by reflection.
 * TABLE_NAME_PREFIX and TABLE_NAME change only the quoted physical table name while the alias
 * stays OITM, so the column references in the list keep resolving. The SQL provider given to the
 * constructor is only stored and exposed through SQLInterface.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Datenzugriff auf die SAP Business One Tabelle OITM (Artikelstammdaten). Jede Spalte wird
    /// unter dem Alias "OITM.&lt;Spalte&gt;" gelesen, unter dem FillDOs sie in die Eigenschaft
    /// gleichen Namens übernimmt.
    /// </summary>
    public class NcDbOITMBase : NcDb
    {
        #region Constructors
        /// <summary>
        /// Creates the data access object for OITM with the given SQL provider.
        /// </summary>
        public NcDbOITMBase(NiSQLAnbieter pSQLInterface)
        {
            // Stored as given, without a null check; nothing in this class opens a connection or
            // runs SQL with it.
            mSQLInterface = pSQLInterface;
        }
        #endregion

        #region Memberfelder
        /// <summary>
        /// Provider handed in by the constructor; this class reads it back only through the
        /// SQLInterface property.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// Text placed before the table name inside the quotes, e.g. "X_" gives X_OITM; empty by
        /// default, so the plain table is read.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Physical table name inside the quotes; replaced by the TABLE_NAME setter.
        /// </summary>
        private string mTABLE_NAME = "OITM";
        /// <summary>
        /// Alias written after AS. It has no setter, so it stays OITM and matches the OITM
        /// qualifier used by every column in mALLE_SPALTEN, even when prefix or table name change.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "OITM";
        /// <summary>
        /// Cache for STANDARD_SELECT_STATEMENT; an empty string means it has not been built yet.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;
        /// <summary>
        /// One static string shared by all instances. Each column is written as OITM."Col" AS
        /// "OITM.Col", and the quoted alias keeps the dot inside the result column name. That name
        /// is exactly the key FillDOs builds from "OITM." plus the property name, so an alias here
        /// without a matching property, or the reverse, is simply skipped when filling. Column
        /// names such as VatGourpSa are used as they stand and must match the database spelling.
        /// </summary>
        private static string mALLE_SPALTEN = " OITM.\"ItemCode\" AS \"OITM.ItemCode\", OITM.\"ItemName\" AS \"OITM.ItemName\", OITM.\"FrgnName\" AS \"OITM.FrgnName\", OITM.\"ItmsGrpCod\" AS \"OITM.ItmsGrpCod\", OITM.\"CstGrpCode\" AS \"OITM.CstGrpCode\"," +
            " OITM.\"VatGourpSa\" AS \"OITM.VatGourpSa\", OITM.\"CodeBars\" AS \"OITM.CodeBars\", OITM.\"VATLiable\" AS \"OITM.VATLiable\", OITM.\"PrchseItem\" AS \"OITM.PrchseItem\", OITM.\"SellItem\" AS \"OITM.SellItem\"," +
            " OITM.\"InvntItem\" AS \"OITM.InvntItem\", OITM.\"OnHand\" AS \"OITM.OnHand\", OITM.\"IsCommited\" AS \"OITM.IsCommited\", OITM.\"OnOrder\" AS \"OITM.OnOrder\", OITM.\"IncomeAcct\" AS \"OITM.IncomeAcct\"," +
            " OITM.\"ExmptIncom\" AS \"OITM.ExmptIncom\", OITM.\"MaxLevel\" AS \"OITM.MaxLevel\", OITM.\"DfltWH\" AS \"OITM.DfltWH\", OITM.\"CardCode\" AS \"OITM.CardCode\", OITM.\"SuppCatNum\" AS \"OITM.SuppCatNum\"," +
            " OITM.\"Canceled\" AS \"OITM.Canceled\", OITM.\"BuyUnitMsr\" AS \"OITM.BuyUnitMsr\", OITM.\"NumInBuy\" AS \"OITM.NumInBuy\", OITM.\"ReorderQty\" AS \"OITM.ReorderQty\", OITM.\"MinLevel\" AS \"OITM.MinLevel\"," +
            " OITM.\"LstEvlPric\" AS \"OITM.LstEvlPric\", OITM.\"LstEvlDate\" AS \"OITM.LstEvlDate\", OITM.\"CustomPer\" AS \"OITM.CustomPer\", OITM.\"MnufctTime\" AS \"OITM.MnufctTime\", OITM.\"WholSlsTax\" AS \"OITM.WholSlsTax\"," +
            " OITM.\"RetilrTax\" AS \"OITM.RetilrTax\", OITM.\"SpcialDisc\" AS \"OITM.SpcialDisc\", OITM.\"DscountCod\" AS \"OITM.DscountCod\", OITM.\"TrackSales\" AS \"OITM.TrackSales\", OITM.\"SalUnitMsr\" AS \"OITM.SalUnitMsr\"," +
            " OITM.\"NumInSale\" AS \"OITM.NumInSale\", OITM.\"Consig\" AS \"OITM.Consig\", OITM.\"QueryGroup\" AS \"OITM.QueryGroup\", OITM.\"Counted\" AS \"OITM.Counted\", OITM.\"OpenBlnc\" AS \"OITM.OpenBlnc\"," +
            " OITM.\"EvalSystem\" AS \"OITM.EvalSystem\", OITM.\"UserSign\" AS \"OITM.UserSign\", OITM.\"FREE\" AS \"OITM.FREE\", OITM.\"PicturName\" AS \"OITM.PicturName\", OITM.\"Transfered\" AS \"OITM.Transfered\"," +
            " OITM.\"BlncTrnsfr\" AS \"OITM.BlncTrnsfr\", OITM.\"UserText\" AS \"OITM.UserText\", OITM.\"SerialNum\" AS \"OITM.SerialNum\", OITM.\"CommisPcnt\" AS \"OITM.CommisPcnt\", OITM.\"CommisSum\" AS \"OITM.CommisSum\"," +
            " OITM.\"CommisGrp\" AS \"OITM.CommisGrp\", OITM.\"TreeType\" AS \"OITM.TreeType\", OITM.\"TreeQty\" AS \"OITM.TreeQty\", OITM.\"LastPurPrc\" AS \"OITM.LastPurPrc\", OITM.\"LastPurCur\" AS \"OITM.LastPurCur\"," +
            " OITM.\"LastPurDat\" AS \"OITM.LastPurDat\", OITM.\"ExitCur\" AS \"OITM.ExitCur\", OITM.\"ExitPrice\" AS \"OITM.ExitPrice\", OITM.\"ExitWH\" AS \"OITM.ExitWH\", OITM.\"AssetItem\" AS \"OITM.AssetItem\"," +
            " OITM.\"WasCounted\" AS \"OITM.WasCounted\", OITM.\"ManSerNum\" AS \"OITM.ManSerNum\", OITM.\"SHeight1\" AS \"OITM.SHeight1\", OITM.\"SHght1Unit\" AS \"OITM.SHght1Unit\", OITM.\"SHeight2\" AS \"OITM.SHeight2\"," +
            " OITM.\"SHght2Unit\" AS \"OITM.SHght2Unit\", OITM.\"SWidth1\" AS \"OITM.SWidth1\", OITM.\"SWdth1Unit\" AS \"OITM.SWdth1Unit\", OITM.\"SWidth2\" AS \"OITM.SWidth2\", OITM.\"SWdth2Unit\" AS \"OITM.SWdth2Unit\"," +
            " OITM.\"SLength1\" AS \"OITM.SLength1\", OITM.\"SLen1Unit\" AS \"OITM.SLen1Unit\", OITM.\"Slength2\" AS \"OITM.Slength2\", OITM.\"SLen2Unit\" AS \"OITM.SLen2Unit\", OITM.\"SVolume\" AS \"OITM.SVolume\"," +
            " OITM.\"SVolUnit\" AS \"OITM.SVolUnit\", OITM.\"SWeight1\" AS \"OITM.SWeight1\", OITM.\"SWght1Unit\" AS \"OITM.SWght1Unit\", OITM.\"SWeight2\" AS \"OITM.SWeight2\", OITM.\"SWght2Unit\" AS \"OITM.SWght2Unit\"," +
            " OITM.\"BHeight1\" AS \"OITM.BHeight1\", OITM.\"BHght1Unit\" AS \"OITM.BHght1Unit\", OITM.\"BHeight2\" AS \"OITM.BHeight2\", OITM.\"BHght2Unit\" AS \"OITM.BHght2Unit\", OITM.\"BWidth1\" AS \"OITM.BWidth1\"," +
            " OITM.\"BWdth1Unit\" AS \"OITM.BWdth1Unit\", OITM.\"BWidth2\" AS \"OITM.BWidth2\", OITM.\"BWdth2Unit\" AS \"OITM.BWdth2Unit\", OITM.\"BLength1\" AS \"OITM.BLength1\", OITM.\"BLen1Unit\" AS \"OITM.BLen1Unit\"," +
            " OITM.\"Blength2\" AS \"OITM.Blength2\", OITM.\"BLen2Unit\" AS \"OITM.BLen2Unit\", OITM.\"BVolume\" AS \"OITM.BVolume\", OITM.\"BVolUnit\" AS \"OITM.BVolUnit\", OITM.\"BWeight1\" AS \"OITM.BWeight1\"," +
            " OITM.\"BWght1Unit\" AS \"OITM.BWght1Unit\", OITM.\"BWeight2\" AS \"OITM.BWeight2\", OITM.\"BWght2Unit\" AS \"OITM.BWght2Unit\", OITM.\"FixCurrCms\" AS \"OITM.FixCurrCms\", OITM.\"FirmCode\" AS \"OITM.FirmCode\"," +
            " OITM.\"LstSalDate\" AS \"OITM.LstSalDate\", OITM.\"QryGroup1\" AS \"OITM.QryGroup1\", OITM.\"QryGroup2\" AS \"OITM.QryGroup2\", OITM.\"QryGroup3\" AS \"OITM.QryGroup3\", OITM.\"QryGroup4\" AS \"OITM.QryGroup4\"," +
            " OITM.\"QryGroup5\" AS \"OITM.QryGroup5\", OITM.\"QryGroup6\" AS \"OITM.QryGroup6\", OITM.\"QryGroup7\" AS \"OITM.QryGroup7\", OITM.\"QryGroup8\" AS \"OITM.QryGroup8\", OITM.\"QryGroup9\" AS \"OITM.QryGroup9\"," +
            " OITM.\"QryGroup10\" AS \"OITM.QryGroup10\", OITM.\"QryGroup11\" AS \"OITM.QryGroup11\", OITM.\"QryGroup12\" AS \"OITM.QryGroup12\", OITM.\"QryGroup13\" AS \"OITM.QryGroup13\", OITM.\"QryGroup14\" AS \"OITM.QryGroup14\"," +
            " OITM.\"QryGroup15\" AS \"OITM.QryGroup15\", OITM.\"QryGroup16\" AS \"OITM.QryGroup16\", OITM.\"QryGroup17\" AS \"OITM.QryGroup17\", OITM.\"QryGroup18\" AS \"OITM.QryGroup18\", OITM.\"QryGroup19\" AS \"OITM.QryGroup19\"," +
            " OITM.\"QryGroup20\" AS \"OITM.QryGroup20\", OITM.\"QryGroup21\" AS \"OITM.QryGroup21\", OITM.\"QryGroup22\" AS \"OITM.QryGroup22\", OITM.\"QryGroup23\" AS \"OITM.QryGroup23\", OITM.\"QryGroup24\" AS \"OITM.QryGroup24\"," +
            " OITM.\"QryGroup25\" AS \"OITM.QryGroup25\", OITM.\"QryGroup26\" AS \"OITM.QryGroup26\", OITM.\"QryGroup27\" AS \"OITM.QryGroup27\", OITM.\"QryGroup28\" AS \"OITM.QryGroup28\", OITM.\"QryGroup29\" AS \"OITM.QryGroup29\"," +
            " OITM.\"QryGroup30\" AS \"OITM.QryGroup30\", OITM.\"QryGroup31\" AS \"OITM.QryGroup31\", OITM.\"QryGroup32\" AS \"OITM.QryGroup32\", OITM.\"QryGroup33\" AS \"OITM.QryGroup33\", OITM.\"QryGroup34\" AS \"OITM.QryGroup34\"," +
            " OITM.\"QryGroup35\" AS \"OITM.QryGroup35\", OITM.\"QryGroup36\" AS \"OITM.QryGroup36\", OITM.\"QryGroup37\" AS \"OITM.QryGroup37\", OITM.\"QryGroup38\" AS \"OITM.QryGroup38\", OITM.\"QryGroup39\" AS \"OITM.QryGroup39\"," +
            " OITM.\"QryGroup40\" AS \"OITM.QryGroup40\", OITM.\"QryGroup41\" AS \"OITM.QryGroup41\", OITM.\"QryGroup42\" AS \"OITM.QryGroup42\", OITM.\"QryGroup43\" AS \"OITM.QryGroup43\", OITM.\"QryGroup44\" AS \"OITM.QryGroup44\"," +
            " OITM.\"QryGroup45\" AS \"OITM.QryGroup45\", OITM.\"QryGroup46\" AS \"OITM.QryGroup46\", OITM.\"QryGroup47\" AS \"OITM.QryGroup47\", OITM.\"QryGroup48\" AS \"OITM.QryGroup48\", OITM.\"QryGroup49\" AS \"OITM.QryGroup49\"," +
            " OITM.\"QryGroup50\" AS \"OITM.QryGroup50\", OITM.\"QryGroup51\" AS \"OITM.QryGroup51\", OITM.\"QryGroup52\" AS \"OITM.QryGroup52\", OITM.\"QryGroup53\" AS \"OITM.QryGroup53\", OITM.\"QryGroup54\" AS \"OITM.QryGroup54\"," +
            " OITM.\"QryGroup55\" AS \"OITM.QryGroup55\", OITM.\"QryGroup56\" AS \"OITM.QryGroup56\", OITM.\"QryGroup57\" AS \"OITM.QryGroup57\", OITM.\"QryGroup58\" AS \"OITM.QryGroup58\", OITM.\"QryGroup59\" AS \"OITM.QryGroup59\"," +
            " OITM.\"QryGroup60\" AS \"OITM.QryGroup60\", OITM.\"QryGroup61\" AS \"OITM.QryGroup61\", OITM.\"QryGroup62\" AS \"OITM.QryGroup62\", OITM.\"QryGroup63\" AS \"OITM.QryGroup63\", OITM.\"QryGroup64\" AS \"OITM.QryGroup64\"," +
            " OITM.\"CreateDate\" AS \"OITM.CreateDate\", OITM.\"UpdateDate\" AS \"OITM.UpdateDate\", OITM.\"ExportCode\" AS \"OITM.ExportCode\", OITM.\"SalFactor1\" AS \"OITM.SalFactor1\", OITM.\"SalFactor2\" AS \"OITM.SalFactor2\"," +
            " OITM.\"SalFactor3\" AS \"OITM.SalFactor3\", OITM.\"SalFactor4\" AS \"OITM.SalFactor4\", OITM.\"PurFactor1\" AS \"OITM.PurFactor1\", OITM.\"PurFactor2\" AS \"OITM.PurFactor2\", OITM.\"PurFactor3\" AS \"OITM.PurFactor3\"," +
            " OITM.\"PurFactor4\" AS \"OITM.PurFactor4\", OITM.\"SalFormula\" AS \"OITM.SalFormula\", OITM.\"PurFormula\" AS \"OITM.PurFormula\", OITM.\"VatGroupPu\" AS \"OITM.VatGroupPu\", OITM.\"AvgPrice\" AS \"OITM.AvgPrice\"," +
            " OITM.\"PurPackMsr\" AS \"OITM.PurPackMsr\", OITM.\"PurPackUn\" AS \"OITM.PurPackUn\", OITM.\"SalPackMsr\" AS \"OITM.SalPackMsr\", OITM.\"SalPackUn\" AS \"OITM.SalPackUn\", OITM.\"SCNCounter\" AS \"OITM.SCNCounter\"," +
            " OITM.\"ManBtchNum\" AS \"OITM.ManBtchNum\", OITM.\"ManOutOnly\" AS \"OITM.ManOutOnly\", OITM.\"DataSource\" AS \"OITM.DataSource\", OITM.\"ValidFor\" AS \"OITM.ValidFor\", OITM.\"ValidFrom\" AS \"OITM.ValidFrom\"," +
            " OITM.\"ValidTo\" AS \"OITM.ValidTo\", OITM.\"FrozenFor\" AS \"OITM.FrozenFor\", OITM.\"FrozenFrom\" AS \"OITM.FrozenFrom\", OITM.\"FrozenTo\" AS \"OITM.FrozenTo\", OITM.\"BlockOut\" AS \"OITM.BlockOut\"," +
            " OITM.\"ValidComm\" AS \"OITM.ValidComm\", OITM.\"FrozenComm\" AS \"OITM.FrozenComm\", OITM.\"LogInstanc\" AS \"OITM.LogInstanc\", OITM.\"ObjType\" AS \"OITM.ObjType\", OITM.\"SWW\" AS \"OITM.SWW\"," +
            " OITM.\"Deleted\" AS \"OITM.Deleted\", OITM.\"DocEntry\" AS \"OITM.DocEntry\", OITM.\"ExpensAcct\" AS \"OITM.ExpensAcct\", OITM.\"FrgnInAcct\" AS \"OITM.FrgnInAcct\", OITM.\"ShipType\" AS \"OITM.ShipType\"," +
            " OITM.\"GLMethod\" AS \"OITM.GLMethod\", OITM.\"ECInAcct\" AS \"OITM.ECInAcct\", OITM.\"FrgnExpAcc\" AS \"OITM.FrgnExpAcc\", OITM.\"ECExpAcc\" AS \"OITM.ECExpAcc\", OITM.\"TaxType\" AS \"OITM.TaxType\"," +
            " OITM.\"ByWh\" AS \"OITM.ByWh\", OITM.\"WTLiable\" AS \"OITM.WTLiable\", OITM.\"ItemType\" AS \"OITM.ItemType\", OITM.\"WarrntTmpl\" AS \"OITM.WarrntTmpl\", OITM.\"BaseUnit\" AS \"OITM.BaseUnit\"," +
            " OITM.\"CountryOrg\" AS \"OITM.CountryOrg\", OITM.\"StockValue\" AS \"OITM.StockValue\", OITM.\"Phantom\" AS \"OITM.Phantom\", OITM.\"IssueMthd\" AS \"OITM.IssueMthd\", OITM.\"FREE1\" AS \"OITM.FREE1\"," +
            " OITM.\"PricingPrc\" AS \"OITM.PricingPrc\", OITM.\"MngMethod\" AS \"OITM.MngMethod\", OITM.\"ReorderPnt\" AS \"OITM.ReorderPnt\", OITM.\"InvntryUom\" AS \"OITM.InvntryUom\", OITM.\"PlaningSys\" AS \"OITM.PlaningSys\"," +
            " OITM.\"PrcrmntMtd\" AS \"OITM.PrcrmntMtd\", OITM.\"OrdrIntrvl\" AS \"OITM.OrdrIntrvl\", OITM.\"OrdrMulti\" AS \"OITM.OrdrMulti\", OITM.\"MinOrdrQty\" AS \"OITM.MinOrdrQty\", OITM.\"LeadTime\" AS \"OITM.LeadTime\"," +
            " OITM.\"IndirctTax\" AS \"OITM.IndirctTax\", OITM.\"TaxCodeAR\" AS \"OITM.TaxCodeAR\", OITM.\"TaxCodeAP\" AS \"OITM.TaxCodeAP\", OITM.\"OSvcCode\" AS \"OITM.OSvcCode\", OITM.\"ISvcCode\" AS \"OITM.ISvcCode\"," +
            " OITM.\"ServiceGrp\" AS \"OITM.ServiceGrp\", OITM.\"NCMCode\" AS \"OITM.NCMCode\", OITM.\"MatType\" AS \"OITM.MatType\", OITM.\"MatGrp\" AS \"OITM.MatGrp\", OITM.\"ProductSrc\" AS \"OITM.ProductSrc\"," +
            " OITM.\"ServiceCtg\" AS \"OITM.ServiceCtg\", OITM.\"ItemClass\" AS \"OITM.ItemClass\", OITM.\"Excisable\" AS \"OITM.Excisable\", OITM.\"ChapterID\" AS \"OITM.ChapterID\", OITM.\"NotifyASN\" AS \"OITM.NotifyASN\"," +
            " OITM.\"ProAssNum\" AS \"OITM.ProAssNum\", OITM.\"AssblValue\" AS \"OITM.AssblValue\", OITM.\"DNFEntry\" AS \"OITM.DNFEntry\", OITM.\"UserSign2\" AS \"OITM.UserSign2\", OITM.\"Spec\" AS \"OITM.Spec\"," +
            " OITM.\"TaxCtg\" AS \"OITM.TaxCtg\", OITM.\"Series\" AS \"OITM.Series\", OITM.\"Number\" AS \"OITM.Number\", OITM.\"FuelCode\" AS \"OITM.FuelCode\", OITM.\"BeverTblC\" AS \"OITM.BeverTblC\"," +
            " OITM.\"BeverGrpC\" AS \"OITM.BeverGrpC\", OITM.\"BeverTM\" AS \"OITM.BeverTM\", OITM.\"Attachment\" AS \"OITM.Attachment\", OITM.\"AtcEntry\" AS \"OITM.AtcEntry\", OITM.\"ToleranDay\" AS \"OITM.ToleranDay\"," +
            " OITM.\"UgpEntry\" AS \"OITM.UgpEntry\", OITM.\"PUoMEntry\" AS \"OITM.PUoMEntry\", OITM.\"SUoMEntry\" AS \"OITM.SUoMEntry\", OITM.\"IUoMEntry\" AS \"OITM.IUoMEntry\", OITM.\"IssuePriBy\" AS \"OITM.IssuePriBy\"," +
            " OITM.\"AssetClass\" AS \"OITM.AssetClass\", OITM.\"AssetGroup\" AS \"OITM.AssetGroup\", OITM.\"InventryNo\" AS \"OITM.InventryNo\", OITM.\"Technician\" AS \"OITM.Technician\", OITM.\"Employee\" AS \"OITM.Employee\"," +
            " OITM.\"Location\" AS \"OITM.Location\", OITM.\"StatAsset\" AS \"OITM.StatAsset\", OITM.\"Cession\" AS \"OITM.Cession\", OITM.\"DeacAftUL\" AS \"OITM.DeacAftUL\", OITM.\"AsstStatus\" AS \"OITM.AsstStatus\"," +
            " OITM.\"CapDate\" AS \"OITM.CapDate\", OITM.\"AcqDate\" AS \"OITM.AcqDate\", OITM.\"RetDate\" AS \"OITM.RetDate\", OITM.\"GLPickMeth\" AS \"OITM.GLPickMeth\", OITM.\"NoDiscount\" AS \"OITM.NoDiscount\"," +
            " OITM.\"MgrByQty\" AS \"OITM.MgrByQty\", OITM.\"AssetRmk1\" AS \"OITM.AssetRmk1\", OITM.\"AssetRmk2\" AS \"OITM.AssetRmk2\", OITM.\"AssetAmnt1\" AS \"OITM.AssetAmnt1\", OITM.\"AssetAmnt2\" AS \"OITM.AssetAmnt2\"," +
            " OITM.\"DeprGroup\" AS \"OITM.DeprGroup\", OITM.\"AssetSerNo\" AS \"OITM.AssetSerNo\", OITM.\"CntUnitMsr\" AS \"OITM.CntUnitMsr\", OITM.\"NumInCnt\" AS \"OITM.NumInCnt\", OITM.\"INUoMEntry\" AS \"OITM.INUoMEntry\"," +
            " OITM.\"OneBOneRec\" AS \"OITM.OneBOneRec\", OITM.\"RuleCode\" AS \"OITM.RuleCode\", OITM.\"ScsCode\" AS \"OITM.ScsCode\", OITM.\"SpProdType\" AS \"OITM.SpProdType\", OITM.\"IWeight1\" AS \"OITM.IWeight1\"," +
            " OITM.\"IWght1Unit\" AS \"OITM.IWght1Unit\", OITM.\"IWeight2\" AS \"OITM.IWeight2\", OITM.\"IWght2Unit\" AS \"OITM.IWght2Unit\", OITM.\"CompoWH\" AS \"OITM.CompoWH\"";
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Prefix for the physical table name. Setting it after STANDARD_SELECT_STATEMENT was first
        /// read does not change that cached statement.
        /// </summary>
        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        /// <summary>
        /// Tabellenname mit Alias, z. B. "OITM" AS OITM.
        /// </summary>
        public virtual string TABLE_NAME
        {
            // Getter and setter are not symmetric: the setter takes a bare name, while the getter
            // returns it quoted, prefixed and aliased. Example: prefix "" and name OITM give
            // "OITM" AS OITM; prefix "T_" gives "T_OITM" AS OITM, with the double quotes part of
            // the text.
            get { return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// Alle Spalten der Tabelle
        /// </summary>
        public static string ALLE_SPALTEN
        {
            // Static, so callers can build their own SELECT around the same aliases without an
            // instance and still hand the resulting table to FillDOs.
            get { return mALLE_SPALTEN; }
        }

        /// <summary>
        /// Standard-Select Statement
        /// </summary>
        public virtual String STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built lazily on first read and then cached per instance, so later changes to
                // TABLE_NAME_PREFIX or TABLE_NAME never reach it. With defaults the result is
                // SELECT, the full column list, then FROM "OITM" AS OITM.
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Returns the provider stored by the constructor; it is virtual, so derived classes may
        /// return another one.
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Übernimmt jede Zeile in ein Datenobjekt: jede Spalte "OITM.&lt;Eigenschaft&gt;" in die
        /// Eigenschaft gleichen Namens (leere Werte werden null, Zahlen mit Punkt als
        /// Dezimaltrennzeichen), die pCustomFields in CustomFields.
        /// </summary>
        public virtual IList<NcDoOITM> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<String> pCustomFields)
        {
            // A null table yields an empty list rather than null, so callers can iterate the
            // result without a check.
            IList<NcDoOITM> dos = new List<NcDoOITM>();
            if (pDataTable == null)
                return dos;

            NumberFormatInfo lFormat = CultureInfo.GetCultureInfo("en-GB").NumberFormat;
            foreach (DataRow lDR in pDataTable.Rows)
            {
                NcDoOITM lDo = new NcDoOITM();
                // Only public instance properties declared directly on NcDoOITMBase are mapped;
                // properties it inherits from its own base types are not read from the row. The
                // reflection lookup runs again for every row.
                foreach (PropertyInfo lProperty in typeof(NcDoOITMBase).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    string lColumn = "OITM." + lProperty.Name;
                    // A column missing from the result leaves the property at its default value.
                    // This lets a SELECT with only a subset of the aliases still be filled.
                    if (!pDataTable.Columns.Contains(lColumn))
                        continue;
                    object lValue = lDR[lColumn];
                    // DBNull gives an empty string from ToString, so a database NULL and empty
                    // text both set the property to null. Other values go by property type. int?
                    // is parsed as a double first and then rounded by Convert.ToInt32, which
                    // rounds halves to even ("2.5" gives 2, "3.5" gives 4) and throws
                    // OverflowException outside the int range. DateTime? goes through
                    // NcDateTimeHelper.ParseExtended, and String through NcCastHelper.ConvertTo.
                    // Properties of any other type stay unset even when the value is not empty.
                    if (lValue == null || String.IsNullOrEmpty(lValue.ToString()))
                        lProperty.SetValue(lDo, null);
                    else if (lProperty.PropertyType == typeof(int?))
                        lProperty.SetValue(lDo, Convert.ToInt32(Convert.ToDouble(lValue, lFormat)));
                    else if (lProperty.PropertyType == typeof(double?))
                        lProperty.SetValue(lDo, Convert.ToDouble(lValue, lFormat));
                    else if (lProperty.PropertyType == typeof(DateTime?))
                        lProperty.SetValue(lDo, NcDateTimeHelper.ParseExtended(lValue.ToString()));
                    else if (lProperty.PropertyType == typeof(String))
                        lProperty.SetValue(lDo, NcCastHelper.ConvertTo<String>(lValue, String.Empty));
                }
                // Custom fields are read by their plain column name, not by an OITM alias. A name
                // missing from the table makes the DataRow indexer throw ArgumentException, and
                // FillDOs then returns no list at all.
                if (pCustomFields != null)
                {
                    for (int i = 0; i < pCustomFields.Count; i++)
                    {
                        lDo.CustomFields.Add(pCustomFields[i], lDR[pCustomFields[i]]);
                    }
                }
                // Both flags come from the caller and are the same for every row of this call;
                // they are set only after all properties have been filled.
                lDo.IsFromDB = pIsFromDB;
                lDo.Modified = pModified;
                // The result keeps the row order of the DataTable.
                dos.Add(lDo);
            }
            return dos;
        }
        #endregion
    }
}
