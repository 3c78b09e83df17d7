/*
 * Builds a window with a detail list of name, size and modified-date columns in its left pane and
 * a three-page tab control in its right pane, then runs it. The registry key name is set before
 * the form is created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Example
{
    /// <summary>
    /// A form whose bounds, splitter, list columns and selected tab are kept between runs.
    /// </summary>
    public class MainForm : PersistableForm
    {
        public MainForm()
        {
            var split = new PersistableSplitContainer { Name = "split", Dock = DockStyle.Fill };

            var list = new PersistableListView { Name = "files", View = View.Details, Dock = DockStyle.Fill };
            AddColumn(list, "name", "Name", ListColumnType.Text, CellJustification.Left);
            AddColumn(list, "size", "Size", ListColumnType.Number, CellJustification.Right);
            AddColumn(list, "modified", "Modified", ListColumnType.Date, CellJustification.Left);
            split.Panel1.Controls.Add(list);

            var tabs = new PersistableTabControl { Name = "tabs", Dock = DockStyle.Fill };
            tabs.TabPages.Add("General");
            tabs.TabPages.Add("Details");
            tabs.TabPages.Add("History");
            split.Panel2.Controls.Add(tabs);

            Controls.Add(split);
            ClientSize = new Size(640, 400);
            // The form name starts every stored value name, so the selected tab would be saved as
            // "MainForm.split.tabs.SelectedTabIndex", the pattern the split container tests check.
            Name = "MainForm";
            Text = "Persistence example";
        }

        private static void AddColumn(ListView list, string name, string text, ListColumnType type, CellJustification justification)
        {
            // The ColumnData in Tag carries the column's name, type and alignment, which the list
            // view saves and restores; 100 is only the starting width.
            list.Columns.Add(new ColumnHeader { Name = name, Text = text, Width = 100, Tag = new ColumnData(name, type, justification) });
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // Set before the form exists, so the key name is in place by the time the form loads
            // and closes.
            Names.SetRegKeyName("Example");
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
