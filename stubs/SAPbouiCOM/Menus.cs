// Stand-in for the ERP client's UI API: the menu tree. The client's own entries exist from the
// start; the add-on hangs its entries under them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAPbouiCOM
{
    public class MenuEvent
    {
        public string MenuUID { get; set; }
        public bool BeforeAction { get; set; }
    }

    public class ContextMenuInfo
    {
        public string FormUID { get; set; }
        public string ItemUID { get; set; }
        public string ColUID { get; set; }
        public int Row { get; set; }
        public bool BeforeAction { get; set; }
        public BoEventTypes EventType { get; set; }
    }

    public class MenuCreationParams
    {
        public BoMenuType Type { get; set; }
        public string UniqueID { get; set; }
        public string String { get; set; }
        public int Position { get; set; }
        public string Image { get; set; }
        public bool Enabled { get; set; }
        public bool Checked { get; set; }
    }

    public class MenuItem
    {
        internal MenuItem(Menus pMenus, string pUID, string pString, BoMenuType pType)
        {
            UID = pUID;
            String = pString;
            Type = pType;
            Enabled = true;
            SubMenus = new SubMenus(pMenus, this);
        }

        public string UID { get; private set; }
        public string String { get; set; }
        public BoMenuType Type { get; private set; }
        public bool Enabled { get; set; }
        public SubMenus SubMenus { get; private set; }
        internal MenuItem Parent { get; set; }
    }

    public class SubMenus
    {
        private readonly Menus mMenus;
        private readonly MenuItem mOwner;
        internal readonly List<MenuItem> Entries = new List<MenuItem>();

        internal SubMenus(Menus pMenus, MenuItem pOwner)
        {
            mMenus = pMenus;
            mOwner = pOwner;
        }

        public int Count { get { return Entries.Count; } }

        public MenuItem Item(object pIndex)
        {
            return pIndex is string ? Entries.First(m => m.UID == (string)pIndex) : Entries[Convert.ToInt32(pIndex)];
        }

        /// <summary>Adds an entry; a UID that exists already is refused, as the client does.</summary>
        public MenuItem AddEx(MenuCreationParams pParams)
        {
            if (mMenus.Exists(pParams.UniqueID))
            {
                throw new InvalidOperationException("Menüeintrag existiert bereits: " + pParams.UniqueID);
            }
            var tmpItem = new MenuItem(mMenus, pParams.UniqueID, pParams.String, pParams.Type) { Parent = mOwner };
            int tmpPosition = pParams.Position < 0 || pParams.Position > Entries.Count ? Entries.Count : pParams.Position;
            Entries.Insert(tmpPosition, tmpItem);
            mMenus.Register(tmpItem);
            return tmpItem;
        }

        public void RemoveEx(string pUID)
        {
            mMenus.RemoveEx(pUID);
        }
    }

    public class Menus
    {
        private readonly Dictionary<string, MenuItem> mAll = new Dictionary<string, MenuItem>();

        /// <summary>
        /// Only these eight client entries exist from the start in this stub, while the real client
        /// has its whole menu tree, so Item and Exists know no other client entry here.
        /// </summary>
        internal Menus(Application pApplication)
        {
            // The client's own entries the add-on uses.
            foreach (var tmpEntry in new[] { "43525:Administration - Definition", "43564:Hilfe", "3072:Lagerverwaltung", "1280:Daten",
                                              "6113:Tastenkürzel 1", "6114:Tastenkürzel 2", "6115:Tastenkürzel 3", "6116:Tastenkürzel 4" })
            {
                string[] tmpParts = tmpEntry.Split(':');
                Register(new MenuItem(this, tmpParts[0], tmpParts[1], tmpParts[0].StartsWith("611") ? BoMenuType.mt_STRING : BoMenuType.mt_POPUP));
            }
        }

        internal void Register(MenuItem pItem) { lock (mAll) mAll[pItem.UID] = pItem; }

        public bool Exists(string pUID) { lock (mAll) return mAll.ContainsKey(pUID); }

        public MenuItem Item(object pUID)
        {
            lock (mAll)
            {
                MenuItem tmpItem;
                if (!mAll.TryGetValue(Convert.ToString(pUID), out tmpItem))
                {
                    throw new ArgumentException("Menüeintrag existiert nicht: " + pUID);
                }
                return tmpItem;
            }
        }

        /// <summary>Removes the entry with its sub entries.</summary>
        public void RemoveEx(string pUID)
        {
            lock (mAll)
            {
                MenuItem tmpItem;
                if (!mAll.TryGetValue(pUID, out tmpItem)) return;
                foreach (MenuItem tmpChild in tmpItem.SubMenus.Entries.ToList()) RemoveEx(tmpChild.UID);
                if (tmpItem.Parent != null) tmpItem.Parent.SubMenus.Entries.Remove(tmpItem);
                mAll.Remove(pUID);
            }
        }

        internal IEnumerable<string> Describe(string pUID, string pIndent)
        {
            MenuItem tmpItem = Item(pUID);
            yield return pIndent + tmpItem.UID + " " + tmpItem.String;
            foreach (MenuItem tmpChild in tmpItem.SubMenus.Entries)
            {
                foreach (string tmpLine in Describe(tmpChild.UID, pIndent + "  ")) yield return tmpLine;
            }
        }
    }
}
