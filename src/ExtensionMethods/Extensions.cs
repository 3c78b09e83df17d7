/*
 * Collection and layout helpers. AddUnique adds a value only when it is absent. RemoveRow deletes
 * a TableLayoutPanel row and shifts the later rows up by one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



namespace Quavavan.CoreServices.ExtensionMethods
{
    public static class Extensions
    {

        public static void AddUnique<T>(this ICollection<T> collection, T value)
        {
            if (!collection.Contains(value))
            {
                collection.Add(value);
            }
        }

        public static void RemoveRow(this TableLayoutPanel tableLayoutPanel, int rowNumber)
        {
            int i;

            // Walks backwards so that removing a control does not skip the one after it in the
            // collection.
            for (int index = tableLayoutPanel.Controls.Count - 1; index >= 0; index--)
            {
                Control ctrl = tableLayoutPanel.Controls[index];
                i = tableLayoutPanel.GetRow(ctrl);
                if (i == rowNumber)
                {
                    tableLayoutPanel.Controls.Remove(ctrl);
                }
            }

            // rowNumber must index an existing RowStyle, otherwise RemoveAt throws
            // ArgumentOutOfRangeException.
            tableLayoutPanel.RowStyles.RemoveAt(rowNumber);

            int row;
            foreach (Control ctrl in tableLayoutPanel.Controls)
            {
                row = tableLayoutPanel.GetRow(ctrl);
                // For example, when row 1 is removed, a control at row 3 moves to row 2 and a
                // control at row 0 stays put.
                if (row > rowNumber)
                {
                    tableLayoutPanel.SetRow(ctrl, row - 1);
                }
            }
        }   
    }
}
