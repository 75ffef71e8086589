using System;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View
{
  /// <summary>
  ///   Klasse definiert ein ViewServiceItem mit der Zuordnung von ViewModelType zu ViewType
  /// </summary>
  public class NcViewServiceItem
    {
        /// <summary>
        ///   Property für ViewModelType
        /// </summary>
        public Type ViewModelType { get; set; }

        /// <summary>
        ///   Property für ViewType
        /// </summary>
        public Type ViewType { get; set; }

        /// <summary>
        ///   Property für ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        ///   Konstruktor
        /// </summary>
        public NcViewServiceItem(Type pViewModelType, Type pViewType, string pID = null)
        {
            // No checks; null types are stored as given and fail only at view creation.
            ViewModelType = pViewModelType;
            ViewType      = pViewType;
            ID            = pID;
        }
    }
}
