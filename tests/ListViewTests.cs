/*
 * Checks that a persistable list view keeps column widths, sort settings, visibility, restore
 * widths and display order when its form is closed and reopened. Each show builds a fresh list
 * with three columns 40 wide, so any other value seen afterwards came from restore. Column order
 * is read straight from the native control with a window message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Quavavan.CoreServices.Win32;
using Xunit;

public class ListViewTests : RegistryTest
{
    private const int LVM_GETCOLUMNORDERARRAY = 0x103B;

    public ListViewTests() : base("ListViewTests") { }

    private static PersistableListView ShowList()
    {
        var list = new PersistableListView { Name = "list", View = View.Details };
        foreach (string name in new[] { "name", "size", "date" })
            list.Columns.Add(new ColumnHeader { Name = name, Text = name, Width = 40, Tag = new ColumnData(name, ListColumnType.Text, CellJustification.Left) });
        var form = new PersistableForm { Name = "Main" };
        form.Controls.Add(list);
        Show(form);
        return list;
    }

    private static int[] ColumnOrder(ListView list)
    {
        int[] order = new int[list.Columns.Count];
        // The message fills the array with the column index shown at each display position; wParam
        // gives the array length.
        PInvoke.SendMessage(list.Handle, LVM_GETCOLUMNORDERARRAY, order.Length, order);
        return order;
    }

    private static ColumnData Data(ListView list, int column)
    {
        return (ColumnData)list.Columns[column].Tag;
    }

    [Fact]
    public void ColumnsComeBackWithTheirOrder()
    {
        var list = ShowList();
        list.Columns[0].Width = 50;
        list.Columns[1].Width = 60;
        Data(list, 1).Sort = true;
        Data(list, 1).Ascending = false;
        list.Columns[2].Width = 70;
        Data(list, 2).RestoreWidth = 80;
        Data(list, 2).Visibility = ColumnData.VisibilityEnum.Hidden;
        list.SetColumnOrder(new Dictionary<int, int> { { 0, 2 }, { 1, 0 }, { 2, 1 } });
        list.FindForm().Close();

        list = ShowList();
        // Hidden column 2 comes back 0 wide, while its RestoreWidth of 80 is kept separately.
        Assert.Equal(new[] { 50, 60, 0 }, list.Columns.Cast<ColumnHeader>().Select(c => c.Width));
        Assert.True(Data(list, 1).Sort);
        Assert.False(Data(list, 1).Ascending);
        Assert.Equal(ColumnData.VisibilityEnum.Hidden, Data(list, 2).Visibility);
        Assert.Equal(80, Data(list, 2).RestoreWidth);
        Assert.Equal(new[] { 2, 0, 1 }, ColumnOrder(list));
        list.FindForm().Close();
    }

    [Fact]
    public void StoredOrderIsAppliedOnlyWhenEveryColumnHasOne()
    {
        var manager = new PersistenceManager();
        // Only two of the three columns get a stored index, so the default order 0, 1, 2 must
        // stay.
        manager.WriteProperty("Main", "list_name", Names.ColumnIndex, 2);
        manager.WriteProperty("Main", "list_size", Names.ColumnIndex, 0);

        var list = ShowList();
        Assert.Equal(new[] { 0, 1, 2 }, ColumnOrder(list));
        list.FindForm().Close();
    }
}
