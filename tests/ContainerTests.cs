/*
 * Checks that a tab control's selected page survives closing and reopening a form when the tab
 * control is nested in each persistable container, and that an out-of-range stored index is
 * ignored. Each case builds a fresh form, container and tab control. The second show therefore
 * starts from defaults, and only restore can bring back index 2.
 */
using System;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Xunit;

public class ContainerTests : RegistryTest
{
    public ContainerTests() : base("ContainerTests") { }

    private static PersistableTabControl NewTabs()
    {
        return new PersistableTabControl { Name = "tabs", TabPages = { "a", "b", "c" } };
    }

    private static PersistableForm NewForm(Control child)
    {
        var form = new PersistableForm { Name = "Main" };
        form.Controls.Add(child);
        return form;
    }

    private static PersistableTabControl ShowInContainer(Type containerType)
    {
        var tabs = NewTabs();
        var container = (Control)Activator.CreateInstance(containerType);
        container.Name = "box";
        container.Controls.Add(tabs);
        Show(NewForm(container));
        return tabs;
    }

    /// <summary>
    /// Three of the containers add their own name to the stored value name; the panel case expects
    /// "Main.tabs", so its name "box" is not part of the key.
    /// </summary>
    [Theory]
    [InlineData(typeof(PersistableGroupBox), "Main.box.tabs.SelectedTabIndex")]
    [InlineData(typeof(PersistableTableLayoutPanel), "Main.box.tabs.SelectedTabIndex")]
    [InlineData(typeof(PersistableUserControl), "Main.box.tabs.SelectedTabIndex")]
    [InlineData(typeof(PersistablePanel), "Main.tabs.SelectedTabIndex")]
    public void ChildIsSavedAndRestoredUnderTheContainersPrefix(Type containerType, string valueName)
    {
        var tabs = ShowInContainer(containerType);
        tabs.SelectedIndex = 2;
        tabs.FindForm().Close();
        Assert.Equal(2, Stored(valueName));

        tabs = ShowInContainer(containerType);
        Assert.Equal(2, tabs.SelectedIndex);
        tabs.FindForm().Close();
    }

    [Fact]
    public void StoredTabIndexPastTheLastTabKeepsTheCurrentOne()
    {
        // Stores index 5 for a control with only three pages (0 to 2), so restore must leave the
        // index at the 2 set before showing.
        new PersistenceManager().WriteProperty("Main", "tabs", Names.SelectedTabIndex, 5);
        var tabs = NewTabs();
        tabs.SelectedIndex = 2;
        Show(NewForm(tabs));
        Assert.Equal(2, tabs.SelectedIndex);
        tabs.FindForm().Close();
    }

    [Fact]
    public void TableLayoutPanelLaysItsControlsOutInCells()
    {
        var table = new PersistableTableLayoutPanel { ColumnCount = 2, RowCount = 2 };
        var label = new Label();
        table.Controls.Add(label, 1, 1);
        Assert.Equal(new TableLayoutPanelCellPosition(1, 1), table.GetPositionFromControl(label));
    }
}
