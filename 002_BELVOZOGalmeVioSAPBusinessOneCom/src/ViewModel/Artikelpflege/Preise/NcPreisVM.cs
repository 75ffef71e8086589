/*
 * Wraps one item price record for editing in a price maintenance list and checks each change with
 * the parent price view model before writing it to the record. Changes to the customer group, the
 * scale quantity and the date range are first passed to the parent with this row. When the parent
 * rejects a value, nothing is stored and a change notification makes the bound control reread the
 * old value. The customer group object and name are looked up by code in the static customer group
 * list reachable through the parent. Moving a row to another group can reset its quantity and
 * clear both dates.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Preise
{
    public class NcPreisVM : NcBaseVM
    {
        #region member variables

        /// <summary>
        /// The wrapped price record; every property except KundengruppeName reads or writes it
        /// directly, so it must be set before they are used.
        /// </summary>
        private NcDoNCITEMPRICE mArtikelpreisDo;

        /// <summary>
        /// Parent that validates changes against the other price rows and supplies the static
        /// customer group list.
        /// </summary>
        private NcPreiseArtikelpflegeVM mPreiseArtikelpflegeVM;

        /// <summary>
        /// Group matched when the row is built; it is used only to seed the name.
        /// </summary>
        private NcDoOCRG mDoOCRG;

        private string mKundengruppeName = string.Empty;

        #endregion

        /// <summary>
        /// The base gets the parent's view state, or null without a parent; when pPreisDo is
        /// non-null the parent is used directly, so it must then be non-null.
        /// </summary>
        public NcPreisVM(NcDoNCITEMPRICE pPreisDo, NcPreiseArtikelpflegeVM pPreiseArtikelpflegeVM) : base(pPreiseArtikelpflegeVM?.ArtikelpflegeVM.ViewState)
        {
            mArtikelpreisDo = pPreisDo;
            mPreiseArtikelpflegeVM = pPreiseArtikelpflegeVM;
            if (pPreisDo != null)
            {
                mDoOCRG = mPreiseArtikelpflegeVM.ArtikelpflegeVM.StatischeDaten.Kundengruppen.FirstOrDefault(t => t.GroupCode == pPreisDo.UCustomerGroupCode);
                if (mDoOCRG != null)
                {
                    // Assigning the name only raises a notification, because the displayed name
                    // always comes from the getter's lookup.
                    KundengruppeName = mDoOCRG.GroupName;
                }
            }
        }

        internal NcDoNCITEMPRICE PreisDo
        {
            get { return mArtikelpreisDo; }
        }

        #region properties


        public NcDoOCRG KundengruppeDo
        {
            // Matches by the string form of GroupCode, so a record code of 3 finds the group whose
            // GroupCode is 3, or null if none exists.
            get { return mPreiseArtikelpflegeVM.ArtikelpflegeVM.StatischeDaten.Kundengruppen.FirstOrDefault(t=>t.GroupCode.ToString()==KundengruppeCode); }
            set
            {
                // Forwards only a different code, so choosing the same group again skips the
                // parent's check; value must be non-null.
                if(KundengruppeCode != value.GroupCode.ToString())
                {
                    KundengruppeCode = value.GroupCode.ToString();
                }
             }
        }

        public string KundengruppeCode
        {
            set 
            {
                // Filled by the parent's check; true means the row's scale quantity must be
                // replaced for the new group.
                bool bMussStaffelmengeNeuBerechnetWerden = false;
               
                //falls regelung unzulässig
                if (!this.mPreiseArtikelpflegeVM.KundengruppeWechselnErlaubt(this, value, mArtikelpreisDo.UCustomerGroupCode.ToString(), out bMussStaffelmengeNeuBerechnetWerden))
                {
                   
                    // Eintrag in Regelung existiert bereits bzw. es soll Regelung gelöscht werden -> Änderung nicht zulässig
                    //alten Wert setzen UND ganzes ViewModel refreshen!
                    OnPropertyChanged("KundengruppeCode");
                    // Notifying both without writing makes bound controls reread the unchanged
                    // code, which reverts the selection.
                    OnPropertyChanged("KundengruppeDo");


                }
                else
                {
                    //falls die Staffelmenge nicht mehr gültig ist, muss Staffelmenge neu berechnet werden!
                    if (bMussStaffelmengeNeuBerechnetWerden)
                    {
                        // The parent supplies the next free quantity for the new group, and both
                        // dates are cleared, so the row starts with no date range; the
                        // notifications below refresh those three columns.
                        mArtikelpreisDo.UQuantityFrom = mPreiseArtikelpflegeVM.NaechsteFreieStaffelmengeErmitteln(value);
                        mArtikelpreisDo.UPriceFromDate = null;
                        mArtikelpreisDo.UPriceToDate = null;
                        OnPropertyChanged("AbMenge");
                        OnPropertyChanged("DatumVon");
                        OnPropertyChanged("DatumBis");
                       

                    }

                    // Convert.ToInt32 turns text such as "3" into 3 and throws on non-numeric
                    // text.
                    SetProperty(mArtikelpreisDo, x => x.UCustomerGroupCode, Convert.ToInt32(value), true, nameof(KundengruppeCode));
                    // The name is derived from the code, so it is announced again after the code
                    // changes.
                    OnPropertyChanged("KundengruppeName");
                   
                }
               
            }
            get
            {
                return mArtikelpreisDo.UCustomerGroupCode.ToString();
            }
        }

        public string KundengruppeName
        {
            get
            {
               // Returns an empty string when no group matches the current code; otherwise it
               // returns that group's name.
               return  mPreiseArtikelpflegeVM.ArtikelpflegeVM.StatischeDaten.Kundengruppen.FirstOrDefault(t => t.GroupCode.ToString() == KundengruppeCode) == null ? "" : mPreiseArtikelpflegeVM.ArtikelpflegeVM.StatischeDaten.Kundengruppen.FirstOrDefault(t => t.GroupCode.ToString() == KundengruppeCode).GroupName;

            }
            set
            {
                // The assigned value is not used; the view is only told to reread the derived
                // name.
                OnPropertyChanged("KundengruppeName");
            }
        }

        public double AbMenge
        {
            set 
            {
                // The parent decides whether this row may use the quantity; a rejected value is
                // not stored, and the notification in the else branch reverts the control.
                if (mPreiseArtikelpflegeVM.StaffelmengeGueltig(this, value))
                {
                    SetProperty(mArtikelpreisDo, x => x.UQuantityFrom, value, true, nameof(AbMenge));
                }
                else
                {
                    OnPropertyChanged("AbMenge");
                }

            }
            get
            {
                // A missing quantity is shown as 0.
                if (mArtikelpreisDo.UQuantityFrom != null)
                {
                    return mArtikelpreisDo.UQuantityFrom.Value;
                }
                else
                {
                    return 0;
                }

            }
        }

        public DateTime? DatumVon
        {
            set 
            {
                // The start date is checked together with the current end date as the getter
                // returns it.
                if (mPreiseArtikelpflegeVM.ZeitraumGueltig(this, value, DatumBis))
                {
                    if (value != null)
                    {
                        SetProperty(mArtikelpreisDo, x => x.UPriceFromDate, (DateTime)value, true, nameof(DatumVon));
                    }
                    else
                    {
                        // A cleared date is stored as 01.01.1900 rather than null; because the
                        // getter treats any date before 01.01.2000 as empty, it reads back as
                        // null.
                        SetProperty(mArtikelpreisDo, x => x.UPriceFromDate, DateTime.Parse("01.01.1900"), true, nameof(DatumVon));
                    }
                }
                else
                {
                    OnPropertyChanged(nameof(DatumVon));
                }

            }
            get
            {
                // A null date fails the comparison, so the null check catches it and it also
                // returns null.
                if (mArtikelpreisDo.UPriceFromDate < DateTime.Parse("01.01.2000") || mArtikelpreisDo.UPriceFromDate == null)
                {
                    return null;
                }
                else
                {
                    return mArtikelpreisDo.UPriceFromDate;
                }

            }
        }

        public DateTime? DatumBis
        {
            set 
            {
                // Same pattern as DatumVon; the new end date is checked with the current start
                // date.
                if (mPreiseArtikelpflegeVM.ZeitraumGueltig(this, DatumVon, value))
                {
                    if (value != null)
                    {
                        SetProperty(mArtikelpreisDo, x => x.UPriceToDate, (DateTime)value, true, nameof(DatumBis));
                    }
                    else
                    {
                        // Cleared the same way as the start date, so the getter reads it back as
                        // null.
                        SetProperty(mArtikelpreisDo, x => x.UPriceToDate, DateTime.Parse("01.01.1900"), true, nameof(DatumBis));
                    }
                }
                else
                {
                    OnPropertyChanged(nameof(DatumBis));
                }

            }
            get
            {
                if (mArtikelpreisDo.UPriceToDate < DateTime.Parse("01.01.2000") || mArtikelpreisDo.UPriceToDate == null)
                {
                    return null;
                }
                else
                {
                    return mArtikelpreisDo.UPriceToDate;
                }
            }
        }


        public double Preis
        {
            set 
            {
                // The price is written without a check, and a missing price reads back as 0.
                SetProperty(mArtikelpreisDo, x => x.UPrice, value, true, nameof(Preis));
            }
            get
            {
                if (mArtikelpreisDo.UPrice != null)
                {
                    return mArtikelpreisDo.UPrice.Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        public double PseudoPreis
        {
            set
            {
                // Same pattern as Preis, applied to the old price field.
                SetProperty(mArtikelpreisDo, x => x.UOldPrice, value, true, nameof(PseudoPreis));
            }
            get
            {
                if (mArtikelpreisDo.UOldPrice != null)
                {
                    return mArtikelpreisDo.UOldPrice.Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion
    }
}
