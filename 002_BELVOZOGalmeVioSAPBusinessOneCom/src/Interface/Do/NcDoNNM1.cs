/*
 * Shows SeriesName as the display text, turning null into an empty string.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNNM1 : NcDoNNM1Base
    {
        public override string ToString()
        {
            return string.IsNullOrEmpty(this.SeriesName)
                    ? string.Empty
                    : this.SeriesName;
        }
    }
}
