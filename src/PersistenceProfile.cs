/*
 * Reads and writes named values under one subkey of HKEY_CURRENT_USER\Software, opening the key
 * for each call and disposing it afterwards. A rectangle is stored as four integer values whose
 * names append X, Y, Width and Height to the field name. A missing value falls back to the given
 * default.
 */
using Microsoft.Win32;
using System.Drawing;

namespace Quavavan.CoreServices
{
    public class PersistenceProfile
    {
        private string subkey;

        public PersistenceProfile(string subkey)
        {
            this.subkey = subkey;
        }

        /// <summary>
        /// Each coordinate falls back on its own, so a rectangle with only some values stored mixes
        /// stored and default parts.
        /// </summary>
        public Rectangle ReadRect(string fieldName, Rectangle defaultValue)
        {
            return new Rectangle(
                ReadInt(fieldName + Names.X, defaultValue.X),
                ReadInt(fieldName + Names.Y, defaultValue.Y),
                ReadInt(fieldName + Names.Width, defaultValue.Width),
                ReadInt(fieldName + Names.Height, defaultValue.Height));
        }

        public void Write(string fieldName, string value)
        {
            using (RegistryKey profileKey = SubKey)
                profileKey.SetValue(fieldName, value);
        }

        public void Write(string fieldName, Rectangle rect)
        {
            Write(fieldName + Names.X, rect.X);
            Write(fieldName + Names.Y, rect.Y);
            Write(fieldName + Names.Width, rect.Width);
            Write(fieldName + Names.Height, rect.Height);
        }

        public string ReadString(string fieldName, string defaultValue)
        {
            using (RegistryKey profileKey = SubKey)
                return (string)profileKey.GetValue(fieldName, defaultValue);
        }

        public int ReadInt(string fieldName, int defaultValue)
        {
            // A value stored with a non-integer type, such as a string, makes the cast throw
            // InvalidCastException.
            using (RegistryKey profileKey = SubKey)
                return (int)profileKey.GetValue(fieldName, defaultValue);
        }

        public void Write(string fieldName, int value)
        {
            using (RegistryKey profileKey = SubKey)
                profileKey.SetValue(fieldName, value);
        }

        public RegistryKey SubKey
        {
            get
            {
                // CreateSubKey opens the key for writing and creates it when it is absent, so even
                // a read creates the key.
                return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Names.SoftwareKey + subkey);
            }
        }
    }
}
