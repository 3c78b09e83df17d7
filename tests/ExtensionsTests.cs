/*
 * Checks two extension methods: adding to a list only when the value is absent, and removing one
 * row of a table layout panel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavavan.CoreServices.ExtensionMethods;
using Xunit;

public class ExtensionsTests
{
    [Fact]
    public void AddUniqueAddsAValueOnce()
    {
        var values = new List<int> { 1 };
        values.AddUnique(2);
        values.AddUnique(1);
        values.AddUnique(2);
        Assert.Equal(new[] { 1, 2 }, values);
    }

    [Fact]
    public void RemoveRowRemovesItsControlsAndStyleAndMovesTheRowsBelowUp()
    {
        var table = new TableLayoutPanel { ColumnCount = 1, RowCount = 3 };
        var labels = new Label[3];
        for (int row = 0; row < 3; row++)
        {
            // Heights of 10, 20 and 30 mark each row, so after row 1 is removed the styles left
            // must read 10 and 30.
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 10 * (row + 1)));
            labels[row] = new Label();
            table.Controls.Add(labels[row], 0, row);
        }

        table.RemoveRow(1);

        Assert.DoesNotContain(labels[1], table.Controls.Cast<Control>());
        Assert.Equal(new[] { 10f, 30f }, table.RowStyles.Cast<RowStyle>().Select(s => s.Height));
        // Row 0's label stays put while row 2's label moves up to row 1.
        Assert.Equal(0, table.GetRow(labels[0]));
        Assert.Equal(1, table.GetRow(labels[2]));
    }
}
