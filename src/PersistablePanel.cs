/*
 * A panel that forwards save and restore to each persistable child. It passes the form name
 * through unchanged, so its children are keyed as if they sat directly on the form.
 */
using System;
using System.Windows.Forms;

namespace Quavavan.CoreServices
{
    public class PersistablePanel : Panel, IPersistableControl
    {
        public PersistablePanel()
            : base()
        {
        }

        #region IPersistableControl Members

        public virtual void SaveControl(string formName, PersistenceManager persistManager)
        {
            foreach (Control ctrl in Controls)
            {
                if (ctrl is IPersistableControl)
                {
                    ((IPersistableControl)ctrl).SaveControl(formName, persistManager);
                }
            }
        }

        public virtual void RestoreControl(string formName, PersistenceManager persistManager)
        {
            // Layout stays suspended across all child restores, so resize work runs once at
            // ResumeLayout.
            SuspendLayout();

            // A NullReferenceException in one child skips the remaining children and is swallowed;
            // ResumeLayout still runs afterwards.
            try
            {
                foreach (Control ctrl in Controls)
                {
                    if (ctrl is IPersistableControl)
                    {
                        ((IPersistableControl)ctrl).RestoreControl(formName, persistManager);
                    }
                }
            }
            catch (System.NullReferenceException)
            {
            }

            ResumeLayout();
        }
        #endregion
    }
}
