using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    /// <summary>
    /// Field definition together with its list of allowed values; the data access layer creates
    /// and returns this type for CUFD rows.
    /// </summary>
    public class NcDoCUFD : NcDoCUFDBase
    {
        public List<NcDoUFD1> Values { get; set; }

        public NcDoCUFD()
        {
        }
    }
}
