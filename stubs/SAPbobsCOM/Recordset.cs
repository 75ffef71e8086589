// Stand-in for the DI API recordset: runs statements against the company's MariaDB database and
// holds the rows of the last result in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace SAPbobsCOM
{
    public class Recordset
    {
        private readonly Company mCompany;
        private readonly List<string> mNames = new List<string>();
        private readonly List<object[]> mRows = new List<object[]>();
        private int mPosition;

        internal Recordset(Company pCompany)
        {
            mCompany = pCompany;
            Fields = new Fields(() => mNames.Count, i => new Field(mNames[i], () => Value(i), null));
        }

        public Fields Fields { get; private set; }
        public int RecordCount { get { return mRows.Count; } }
        public bool EoF { get { return mPosition >= mRows.Count; } }

        public void MoveNext() { mPosition++; }

        internal List<string> Names { get { return mNames; } }

        internal object[] Row { get { return EoF ? null : mRows[mPosition]; } }
        internal object Value(int pIndex) { return EoF ? null : mRows[mPosition][pIndex]; }

        /// <summary>
        /// Runs one or more statements; the rows of the last statement that returns any are kept.
        /// A leading "SELECT TOP n" is taken as "SELECT … LIMIT n".
        /// </summary>
        public void DoQuery(string pSql)
        {
            mNames.Clear();
            mRows.Clear();
            mPosition = 0;
            string tmpSql = TranslateTop(pSql);
            lock (mCompany)
            {
                using (var tmpCommand = mCompany.Command(tmpSql))
                using (var tmpReader = tmpCommand.ExecuteReader())
                {
                    do
                    {
                        if (tmpReader.FieldCount == 0)
                        {
                            continue;
                        }
                        mNames.Clear();
                        mRows.Clear();
                        for (int i = 0; i < tmpReader.FieldCount; i++)
                        {
                            mNames.Add(tmpReader.GetName(i));
                        }
                        while (tmpReader.Read())
                        {
                            var tmpRow = new object[tmpReader.FieldCount];
                            for (int i = 0; i < tmpRow.Length; i++)
                            {
                                tmpRow[i] = tmpReader.IsDBNull(i) ? null : tmpReader.GetValue(i);
                            }
                            mRows.Add(tmpRow);
                        }
                    } while (tmpReader.NextResult());
                }
            }
        }

        private static readonly Regex mTop = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?\s", RegexOptions.IgnoreCase);

        /// <summary>
        /// MariaDB has no TOP, so each ';'-separated statement is matched on its own: SELECT TOP 5
        /// "ItemCode" FROM "OITM" becomes SELECT "ItemCode" FROM "OITM" LIMIT 5, and a statement
        /// without a leading TOP is left unchanged.
        /// </summary>
        private static string TranslateTop(string pSql)
        {
            var tmpParts = pSql.Split(new[] { ';' });
            for (int i = 0; i < tmpParts.Length; i++)
            {
                Match tmpMatch = mTop.Match(tmpParts[i]);
                if (tmpMatch.Success)
                {
                    tmpParts[i] = tmpMatch.Groups[1].Value + tmpParts[i].Substring(tmpMatch.Length) + " LIMIT " + tmpMatch.Groups[2].Value;
                }
            }
            return string.Join(";", tmpParts);
        }

        /// <summary>
        /// The rows as XML: BOM/BO/AdmInfo, then one element per table with a "row" element per
        /// record whose children are named after the columns.
        /// </summary>
        public string GetAsXML()
        {
            var tmpXml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-16\"?><BOM><BO><AdmInfo><Object>oRecordset</Object></AdmInfo><Recordset>");
            foreach (object[] tmpRow in mRows)
            {
                tmpXml.Append("<row>");
                for (int i = 0; i < mNames.Count; i++)
                {
                    string tmpName = XmlConvert.EncodeName(mNames[i]);
                    tmpXml.Append('<').Append(tmpName).Append('>')
                          .Append(System.Security.SecurityElement.Escape(Text(tmpRow[i])))
                          .Append("</").Append(tmpName).Append('>');
                }
                tmpXml.Append("</row>");
            }
            return tmpXml.Append("</Recordset></BO></BOM>").ToString();
        }

        /// <summary>Values as the client renders them: dates as yyyyMMdd, numbers invariant.</summary>
        internal static string Text(object pValue)
        {
            if (pValue == null)
            {
                return string.Empty;
            }
            if (pValue is DateTime)
            {
                var tmpDate = (DateTime)pValue;
                return tmpDate.TimeOfDay == TimeSpan.Zero ? tmpDate.ToString("yyyyMMdd") : tmpDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return Convert.ToString(pValue, CultureInfo.InvariantCulture);
        }
    }

}
