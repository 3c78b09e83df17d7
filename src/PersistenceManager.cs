using System;
using System.Windows.Forms;
using System.Drawing;

namespace Quavavan.CoreServices
{
    /// <summary>
    /// PersistenceManager, used to save state of controls on forms.
    /// </summary>
    public class PersistenceManager
    {
        private Form form;
        private PersistenceProfile profile;
        private bool restoreComplete;

        /// <summary>
        /// PersistenceManager, used to save state of controls on forms.
        /// </summary>
        public PersistenceManager()
        {
            // Without a form, Restore and Save fail inside their try blocks and do nothing; only
            // the Read and Write methods are useful.
            InitPersistenceProfile();
        }

        /// <summary>
        /// PersistenceManager, used to save state of controls on forms.
        /// </summary>
        /// <param name="form">Form in which to persist controls.</param>
        public PersistenceManager(Form form)
        {
            // The form must implement IPersistableControl, or the casts in Restore and Save throw,
            // are swallowed, and nothing is persisted.
            this.form = form;
            InitPersistenceProfile();
            // When created in a form's constructor, these handlers are attached before any a
            // derived form adds, so they run first.
            this.form.Closing += new System.ComponentModel.CancelEventHandler(form_Closing);
            this.form.Load += new EventHandler(form_Load);
        }

        private void InitPersistenceProfile()
        {
            // The path is fixed here, so Names.SetRegKeyName must be called before any manager is
            // created.
            profile = new PersistenceProfile(Names.AppBaseSubKey + Names.SettingsSubKey);
        }

        /// <summary>
        /// Restore
        /// </summary>
        /// <remarks>Called internally, used to restore control data.</remarks>
        public void Restore()
        {
            // Restore runs at most once per manager; a second Load does nothing.
            if (restoreComplete)
                return;

            try
            {
                restoreComplete = false;

                IPersistableControl persistableControl = (IPersistableControl)form;
                persistableControl.RestoreControl(form.Name, this);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Set even when restore threw, so a failed restore still lets Save run.
                restoreComplete = true;
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <remarks>Called internally, used to save control data</remarks>
        public void Save()
        {
            try
            {
                // Skipped until Restore has run, so closing before Load cannot overwrite stored
                // settings with designer values.
                if (restoreComplete)
                {
                    IPersistableControl persistableControl = (IPersistableControl)form;
                    persistableControl.SaveControl(form.Name, this);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// WriteProperty
        /// </summary>
        /// <remarks>Used to save a control property</remarks>
        /// <param name="formName">Name of the form</param>
        /// <param name="controlName">Name of the control</param>
        /// <param name="propertyName">Name of the property</param>
        /// <param name="value">Value to write</param>
        public void WriteProperty(string formName, string controlName, string propertyName, string value)
        {
            // Null or empty names write nothing; an empty value is skipped as well, so it never
            // replaces a stored one.
            if (string.IsNullOrEmpty(formName))
                return;
            if (string.IsNullOrEmpty(controlName))
                return;
            if (string.IsNullOrEmpty(propertyName))
                return;
            if (string.IsNullOrEmpty(value))
                return;

            // Value name example: form Main, control list_colName, property ColumnWidth gives
            // Main.list_colName.ColumnWidth.
            Profile.Write(formName + "." + controlName + "." + propertyName, value);
        }

        /// <summary>
        /// WriteProperty
        /// </summary>
        public void WriteProperty(string formName, string controlName, string propertyName, bool value)
        {
            // Booleans are stored as 1 or 0.
            WriteProperty(formName, controlName, propertyName, value ? 1 : 0);
        }

        /// <summary>
        /// WriteProperty
        /// </summary>
        public void WriteProperty(string formName, string controlName, string propertyName, int value)
        {
            if (string.IsNullOrEmpty(formName))
                return;
            if (string.IsNullOrEmpty(controlName))
                return;
            if (string.IsNullOrEmpty(propertyName))
                return;
            Profile.Write(formName + "." + controlName + "." + propertyName, value);
        }

        /// <summary>
        /// WriteProperty
        /// </summary>
        public void WriteProperty(string formName, string controlName, string propertyName, Rectangle value)
        {
            if (string.IsNullOrEmpty(formName))
                return;
            if (string.IsNullOrEmpty(controlName))
                return;
            if (string.IsNullOrEmpty(propertyName))
                return;

            Profile.Write(formName + "." + controlName + "." + propertyName, value);
        }

        /// <summary>
        /// ReadProperty
        /// </summary>
        /// <remarks>Used to read a control property</remarks>
        /// <param name="formName">Name of the form</param>
        /// <param name="controlName">Name of the control</param>
        /// <param name="propertyName">Name of the property</param>
        public void ReadProperty(string formName, string controlName, string propertyName, ref string value)
        {
            // If any name is empty, value keeps what the caller passed; the ref argument is also
            // the default when nothing is stored.
            if (string.IsNullOrEmpty(formName))
                return;
            if (string.IsNullOrEmpty(controlName))
                return;
            if (string.IsNullOrEmpty(propertyName))
                return;

            value = Profile.ReadString(formName + "." + controlName + "." + propertyName, value);
        }

        /// <summary>
        /// ReadProperty
        /// </summary>
        public void ReadProperty(string formName, string controlName, string propertyName, ref bool value)
        {
            // Starts from the value passed in, which stays when nothing is stored.
            int intValue = value ? 1 : 0;
            ReadProperty(formName, controlName, propertyName, ref intValue);
            value = (intValue != 0) ? true : false;
        }

        /// <summary>
        /// ReadProperty
        /// </summary>
        public void ReadProperty(string formName, string controlName, string propertyName, ref int value)
        {
            if (string.IsNullOrEmpty(formName))
                return;
            if (string.IsNullOrEmpty(controlName))
                return;
            if (string.IsNullOrEmpty(propertyName))
                return;

            value = Profile.ReadInt(formName + "." + controlName + "." + propertyName, value);
        }

        /// <summary>
        /// ReadProperty
        /// </summary>
        public void ReadProperty(string formName, string controlName, string propertyName, ref Rectangle value)
        {
            if (string.IsNullOrEmpty(formName))
                return;
            if (string.IsNullOrEmpty(controlName))
                return;
            if (string.IsNullOrEmpty(propertyName))
                return;

            value = Profile.ReadRect(formName + "." + controlName + "." + propertyName, value);
        }



        //--------------------
        //  properties
        //--------------------
        private PersistenceProfile Profile
        {
            get { return profile; }
        }

        //--------------------
        //  event handlers
        //--------------------
        private void form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saving never cancels the close; e.Cancel is left alone.
            Save();
        }

        private void form_Load(object sender, EventArgs e)
        {
            Restore();
        }
    }
}
