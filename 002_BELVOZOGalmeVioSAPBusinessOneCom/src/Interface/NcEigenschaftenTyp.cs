namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface
{
	/// <summary>
	/// Stellt den EigenschaftenTyp für den PIM Designer zur Verfügung
	/// </summary>
	public class NcEigenschaftenTyp
	{
		public string Kuerzel { get; private set; }
		public string Name { get; private set; }

		public NcEigenschaftenTyp(string pKuerzel, string pName)
		{
			Kuerzel = pKuerzel;
			Name = pName;
		}		

		/// <summary>
		/// Returns Name so that lists display the name and not the Kuerzel.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
