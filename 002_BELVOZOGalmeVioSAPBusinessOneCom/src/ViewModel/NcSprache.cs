/*
 * Describes one language by its SAP language enum value, display name and abbreviation; ToString
 * returns the name so lists can display it.
 */
using SAPbobsCOM;
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel
{
	public class NcSprache : NcBaseVM
	{
		#region Properties

		public string Name { get; set; }
		public string Kuerzel { get; set; }
		public BoSuppLangs SysLangCode { get; set; }
		/// <summary>
		/// Numeric value of the SAP language enum.
		/// </summary>
		public int IntSysLangCode
		{
			get
			{
				return Convert.ToInt32(SysLangCode);
			}
		}

		#endregion

		#region Konstruktur

		public NcSprache(BoSuppLangs pSysLangCode, string pName, string pKuerzel) : base()
		{
			SysLangCode = pSysLangCode;
			Name = pName;
			Kuerzel = pKuerzel;
		}

		#endregion

		#region ToString

		public override string ToString()
		{
			return Name;
		}

		#endregion
	}
}
