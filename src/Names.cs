/*
 * Shared strings that name the registry keys and value suffixes used to persist form and control
 * state. The static setters fill in the application and registry key names that AppBaseSubKey
 * builds on.
 */
using System;

namespace Quavavan.CoreServices
{
    public class Names
    {
        private static string AppName = null;
        /// <summary>
        /// Must be set before any PersistenceManager is created, because its profile path is built
        /// from AppBaseSubKey at construction time.
        /// </summary>
        private static string RegKeyName = null;
        public static string Bounds = "Bounds";
        public static string Column = "Column";
        public static string WindowState = "WindowState";
        /// <summary>
        /// X, Y, Width and Height are appended to a field name so that a Rectangle can be stored as
        /// four integer values.
        /// </summary>
        public static string X = "X";
        public static string Y = "Y";
        public static string Width = "Width";
        public static string Height = "Height";

        /// <summary>
        /// Prefix under HKEY_CURRENT_USER that PersistenceProfile.SubKey prepends to its profile
        /// subkey.
        /// </summary>
        public static string SoftwareKey = @"Software\";
        public static string TreeItem = "TreeItem";
        public static string SplitterDistance = "SplitterDistance";
        public static string SplitterOrientation = "SplitterOrientation";
        public static string GridContents = "GridContents";

        public static string Category = "Category";
        public static string Index = "Index";

        public static string SortedColumn = "SortedColumn";
        public static string SortOrder = "SortOrder";
        public static string ColumnWidth = "ColumnWidth";
        public static string ColumnVisible = "ColumnVisible";
        public static string ColumnSavedWidth = "ColumnSavedWidth";
        public static string ColumnRestoreDisplayIndex = "ColumnRestoreDisplayIndex";
        public static string ColumnIndex = "ColumnIndex";
        public static string ColumnVisibility = "ColumnVisibility";

        public static string SettingsSubKey = "Settings";
        public static string CompanyName = "Quavavan";

        // Used by WFNAV
        public static string SelectedTabIndex = "SelectedTabIndex";

        /// <summary>
        /// E.g. RegKeyName "Editor" gives Quavavan\Editor\, and the profile key becomes
        /// HKCU\Software\Quavavan\Editor\Settings.
        /// </summary>
        public static string AppBaseSubKey
        {
            get
            {
                // If RegKeyName is still null, concatenation treats it as empty, giving Quavavan
                // followed by two backslashes.
                return (CompanyName + @"\" + RegKeyName + @"\");
            }
        }

        public static void SetAppName(string appName)
        {
            AppName = appName;
        }

        public static void SetRegKeyName(string regKeyName)
        {
            RegKeyName = regKeyName;
        }
    }
}
