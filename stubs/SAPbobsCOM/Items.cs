// Stand-in for the DI API's item master object over the client's OITM table.
namespace SAPbobsCOM
{
    public class Items
    {
        private readonly Company mCompany;

        internal Items(Company pCompany) { mCompany = pCompany; }
    }
}
