/*
 * A table layout panel that persists nothing itself and forwards save and restore to each
 * persistable child control, whatever cell it occupies.
 */
using System;

namespace Quavavan.CoreServices
{
    using System;
    using System.Windows.Forms;


    /// <summary>
    /// Only adds its Name to the prefix given to persistable children.
    /// </summary>
    public class PersistableTableLayoutPanel : TableLayoutPanel, IPersistableControl
    {
        public PersistableTableLayoutPanel()
            : base()
        {
        }

        #region IPersistableControl Members

        public virtual void SaveControl(string formName, PersistenceManager persistManager)
        {
            // For example, a form named Main holding a panel named layout hands its children the
            // prefix Main.layout.
            foreach (Control ctrl in Controls)
            {
                if (ctrl is IPersistableControl)
                {
                    ((IPersistableControl)ctrl).SaveControl(string.Format("{0}.{1}", formName, Name), persistManager);
                }
            }
        }

        public virtual void RestoreControl(string formName, PersistenceManager persistManager)
        {
            // A NullReferenceException from a child ends the loop and is swallowed, so later
            // children are not restored.
            try
            {
                foreach (Control ctrl in Controls)
                {
                    if (ctrl is IPersistableControl)
                    {
                        ((IPersistableControl)ctrl).RestoreControl(string.Format("{0}.{1}", formName, Name), persistManager);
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
