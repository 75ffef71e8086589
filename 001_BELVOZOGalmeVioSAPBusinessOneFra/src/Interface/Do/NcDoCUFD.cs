using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    /// <summary>
    /// Field definition together with its list of allowed values.
    /// </summary>
    public class NcDoCUFD : NcDoCUFDBase
    {
        public List<NcDoUFD1> Values { get; set; }

        public NcDoCUFD()
        {
        }
    }
}
