namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeDataSource
    {
        /// <summary>
        /// Values are in steps of 10; Keine stands for no source.
        /// </summary>
        Keine = 10,
        Standardplattform = 20,
        MasterItem = 30,

        // Names used for the same three sources: own data of the item platform (none inherited),
        // data of the standard platform, data of the master item.
        Invisible = Keine,
        Active = Keine,
        Addon = Keine,
        C1_ncItem = Keine,
        DBTable = Keine,
        MigrationsTool = Keine,
        NeReadFromBBMExtract = Keine,
        NeReadFromERPAdapter = Keine,
        SBO = Keine,
        Sap = Keine,
        FileDirectory = Keine,
        EIGENE_PLATTFORM = Keine,
        ThisPlattform = Keine,
        Platform = Keine,
        DataSourceItemPlatform = Keine,
        StandardPlattform = Standardplattform,
        STANDARDPLATTFORM = Standardplattform,
        Hana_Unbekannt = Standardplattform,
        Inherited = Standardplattform,
        MasterInteressent = MasterItem,
        MasterPlattform = MasterItem,
        Variantenmaster = MasterItem,
        DataSourceMasterCode = MasterItem,
        Unknown = MasterItem
    }
}
