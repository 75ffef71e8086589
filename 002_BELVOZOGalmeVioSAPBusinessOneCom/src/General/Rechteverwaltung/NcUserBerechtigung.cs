/*
 * Holds one user's right for one module as read from the permission table, with the right kept as
 * the text "Y" or "N". Only an exact "Y" counts as granted; anything else, including "y" or null,
 * becomes "N".
 */
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Rechteverwaltung
{
    class NcUserBerechtigung
    {
        private int mUserId = -1;

        internal int UserId
        {
            get { return mUserId; }
        }

        private string mModul = string.Empty;

        internal string Modul
        {
            get { return mModul; }
            set { mModul = value; }
        }

        private string mRecht = string.Empty;

        internal bool Recht
        {
            get { return mRecht.Equals("Y");}
            set { mRecht = value ? "Y" : "N"; }
        }


        public NcUserBerechtigung(int pUserId, string pModul, string mRecht)
        {
            mUserId = pUserId;
            mModul = pModul;
            Recht = mRecht == "Y" ? true : false;
        }
    }
}
