/*
 * A tab control that persists which tab is selected and forwards save and restore to each
 * persistable tab page, appending its Name to the prefix.
 */
using System;
using System.Windows.Forms;

namespace Quavavan.CoreServices
{
    public class PersistableTabControl : TabControl, IPersistableControl
    {
        public PersistableTabControl()
            : base()
        {
        }

        #region IPersistableControl Members

        public virtual void SaveControl(string formName, PersistenceManager persistManager)
        {
            persistManager.WriteProperty(formName, Name, Names.SelectedTabIndex, SelectedIndex);

            // A TabControl's Controls are its TabPages, so only pages that are themselves
            // persistable are reached.
            foreach (Control tabpage in Controls)
            {
                if (tabpage is IPersistableControl)
                {
                    ((IPersistableControl)tabpage).SaveControl(string.Format("{0}.{1}", formName, Name), persistManager);
                }
            }
        }

        public virtual void RestoreControl(string formName, PersistenceManager persistManager)
        {
            try
            {
                // With no stored value this stays 0, so the first tab is selected.
                int selectedIndex = 0;
                persistManager.ReadProperty(formName, Name, Names.SelectedTabIndex, ref selectedIndex);
                // Stored indices past the last tab are ignored. For example, a stored 5 with three
                // tabs leaves the current selection in place.
                if (selectedIndex < TabCount)
                {
                    SelectedIndex = selectedIndex;
                }

                foreach (Control tabpage in Controls)
                {
                    if (tabpage is IPersistableControl)
                    {
                        ((IPersistableControl)tabpage).RestoreControl(string.Format("{0}.{1}", formName, Name), persistManager);
                    }
                }
            }
            catch (System.NullReferenceException)
            {
            }
        }
        #endregion
    }
}
