/*
 * Keeps stopwatches by name, creating each on its first lookup, and reports each one's elapsed
 * milliseconds plus their sum. The indexer only creates a stopwatch and does not start it; callers
 * start and stop the returned Stopwatch themselves.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    public class NcStopwatchService
    {
        private Dictionary<string, Stopwatch> mStopWatches = new Dictionary<string, Stopwatch>();

        public Stopwatch this[string pName]
        {
            get
            {
                // An unknown name adds a stopped stopwatch, so a name that was never started
                // reports 0 ms.
                if (!mStopWatches.ContainsKey(pName))
                {
                    mStopWatches.Add(pName, new Stopwatch());
                }

                return mStopWatches[pName];
            }
        }

        public string ReportErzeugen()
        {
            StringWriter lStringWriter = new StringWriter();
            ReportErzeugen(lStringWriter);

            return lStringWriter.ToString();
        }

        public void ReportErzeugen(TextWriter pWriter)
        {
            // The sum is a long over ElapsedMilliseconds; for example, 120 ms and 80 ms give
            // "Summe: 200 ms".
            var lSumme = 0L;
            foreach (var lEntry in mStopWatches)
            {
                pWriter.WriteLine($"{lEntry.Key}: {lEntry.Value.ElapsedMilliseconds} ms");
                lSumme += lEntry.Value.ElapsedMilliseconds;
            }

            pWriter.WriteLine($"Summe: {lSumme} ms");
        }
    }
}
