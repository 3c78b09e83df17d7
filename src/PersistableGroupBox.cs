/*
 * A group box that stores nothing of its own. It forwards save and restore to each persistable
 * child and lengthens the form-name prefix with its own Name, so children of differently named
 * boxes get separate registry keys.
 */
using System;
using System.Windows.Forms;

namespace Quavavan.CoreServices
{
	public class PersistableGroupBox : GroupBox, IPersistableControl
	{
        public PersistableGroupBox()
            : base()
		{
		}

        #region IPersistableControl Members

        public virtual void SaveControl(string formName, PersistenceManager persistManager)
        {
			foreach( Control ctrl in Controls )
			{
                if (ctrl is IPersistableControl)
                {
                    ((IPersistableControl)ctrl).SaveControl(string.Format("{0}.{1}", formName, Name), persistManager);
                }
			}
		}

        public virtual void RestoreControl(string formName, PersistenceManager persistManager)
        {
			// A NullReferenceException from any child ends the restore loop early and is
			// swallowed; other exceptions propagate.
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
			catch( System.NullReferenceException )
			{
			}
		}
        #endregion
    }
}
