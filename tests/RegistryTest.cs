using System.Windows.Forms;
using Microsoft.Win32;
using Quavavan.CoreServices;

/// <summary>
/// Gives each test class its own registry key, emptied before each test, and shows forms the
/// way a program does, so their Load and Closing fire.
/// </summary>
public abstract class RegistryTest
{
    protected RegistryTest(string regKeyName)
    {
        Names.SetRegKeyName(regKeyName);
        Registry.CurrentUser.DeleteSubKeyTree(Names.SoftwareKey + Names.AppBaseSubKey, false);
    }

    protected static object Stored(string valueName)
    {
        using (RegistryKey settings = Registry.CurrentUser.OpenSubKey(Names.SoftwareKey + Names.AppBaseSubKey + Names.SettingsSubKey))
        {
            return settings == null ? null : settings.GetValue(valueName);
        }
    }

    protected static T Show<T>(T form) where T : Form
    {
        form.Show();
        Application.DoEvents();
        return form;
    }
}
