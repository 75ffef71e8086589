/*
 * Adds links to a platform record, a translation record and an item master record to the generated
 * item row, plus an InitializeDo that puts a new row into a default state.
 */
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object for table 'NCITEM'
	/// </summary>
	public class NcDoNCITEM : NcDoNCITEMBase
	{
		#region Properties

		public NcDoNCITEMPLATFORM StandardItemPlatform { get; set; }
        
		public NcDoNCITEMTRAN StandardItemTran { get; set; }

        public NcDoOITM OITM { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each assignment runs a base setter that sets Modified to true. The two dates come from
        /// separate DateTime.Now calls and can differ slightly.
        /// </summary>
        internal void InitializeDo(NeDataSource pDataSource, NcDoNCMANUFACTURER pDefaultManufacturer, NcDoNCSALESUNIT pDefaultSalesUnit)
		{
			Code = null;
			Name = null;
            
			// A null default clears the code instead of keeping its earlier value.
			if (pDefaultManufacturer != null)
				UManufacturerCode = pDefaultManufacturer.Code;
			else
				UManufacturerCode = null;

			if (pDefaultSalesUnit != null)
				USalesUnitCode = pDefaultSalesUnit.Code;
			else
				USalesUnitCode = null;
               
			UMasterItemCode = null;
			UUnitOfMeasFactor = 0;
			UUnitOfMeasValCode = null;
			UUnitsSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
			UCreateDate = DateTime.Now;
			UUpdateDate = DateTime.Now;
		}

		#endregion
	}
}
