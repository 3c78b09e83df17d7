/*
 * A ListView that saves and restores each column's width, sort flag, sort direction, visibility
 * and display position through a PersistenceManager, keyed by the list's Name joined to the
 * column's Name. Each ColumnHeader's Tag must hold a ColumnData, which carries the sort and
 * visibility state and the saved width. Display order is read from and written to the native list
 * view as a single array, and on restore it is applied only when every column has a stored
 * position.
 */
using Quavavan.CoreServices;
using Quavavan.CoreServices.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quavavan.CoreServices
{
    /// <summary>
    /// PersistableListView
    /// </summary>
    /// <remarks>used to persist state of the ListView.  Note the columns must be added with the ColumnData class</remarks>
    public class PersistableListView : ListView, IPersistableControl
    {
        /// <summary>
        /// Win32 list view messages that set and get the display order of the columns as an array
        /// of column indices.
        /// </summary>
        private const int LVM_SETCOLUMNORDERARRAY = 0x103A;
        private const int LVM_GETCOLUMNORDERARRAY = 0x103B;

        //--------------------
        //  IPersistableControl interface
        //--------------------
        public virtual void SaveControl(string formName, PersistenceManager persistManager)
        {
            // The array maps each display position to a column index, so storing order[ci.Index]
            // under column ci round-trips the array. For example, with order {2,0,1}, column 0
            // stores 2, column 1 stores 0 and column 2 stores 1, and SetColumnOrder sends {2,0,1}
            // again.
            int[] order = new int[Columns.Count];
            Win32.PInvoke.SendMessage(this.Handle, LVM_GETCOLUMNORDERARRAY, Columns.Count, order);

            foreach (ColumnHeader ci in Columns)
            {
                // A Tag that is not a ColumnData makes the cast throw; a null Tag throws
                // NullReferenceException at the first member read.
                ColumnData colData = (ColumnData)ci.Tag;
                // Keys take the form formName.ListName_ColumnName.Property, because WriteProperty
                // joins its three parts with dots.
                persistManager.WriteProperty(formName, Name + "_" + ci.Name, Names.ColumnWidth, ci.Width);
                persistManager.WriteProperty(formName, Name + "_" + ci.Name, Names.ColumnSavedWidth, colData.RestoreWidth);
                persistManager.WriteProperty(formName, Name + "_" + ci.Name, Names.SortedColumn, colData.Sort ? 1 : 0);
                persistManager.WriteProperty(formName, Name + "_" + ci.Name, Names.SortOrder, colData.Ascending ? 1 : 0);
                persistManager.WriteProperty(formName, Name + "_" + ci.Name, Names.ColumnIndex, order[ci.Index]);
                persistManager.WriteProperty(formName, Name + "_" + ci.Name, Names.ColumnVisibility, (int)colData.Visibility);
            }
        }

        public virtual void RestoreControl(string formName, PersistenceManager persistManager)
        {
            // Layout stays suspended while widths change and resumes once, after any reordering.
            SuspendLayout();

            // Starts as the identity mapping, each index to itself, so every column has an entry
            // before stored positions overwrite it.
            var newOrder = new Dictionary<int, int>();
            foreach (ColumnHeader hdr in Columns)
            {
                newOrder.Add(hdr.Index, hdr.Index);
            }

            int tempValue;
            ColumnData colData;

            int orderChanged = 0;
            foreach (ColumnHeader hdr in Columns)
            {
                try
                {
                    colData = (ColumnData)hdr.Tag;

                    // Each read is seeded with the current value, which comes back unchanged when
                    // nothing is stored.
                    tempValue = colData.RestoreWidth;
                    persistManager.ReadProperty(formName, Name + "_" + hdr.Name, Names.ColumnSavedWidth, ref tempValue);
                    colData.RestoreWidth = tempValue;

                    tempValue = colData.Sort ? 1 : 0;
                    persistManager.ReadProperty(formName, Name + "_" + hdr.Name, Names.SortedColumn, ref tempValue);
                    colData.Sort = (tempValue > 0) ? true : false;

                    tempValue = colData.Ascending ? 1 : 0;
                    persistManager.ReadProperty(formName, Name + "_" + hdr.Name, Names.SortOrder, ref tempValue);
                    colData.Ascending = (tempValue > 0) ? true : false;

                    tempValue = (int)colData.Visibility;
                    persistManager.ReadProperty(formName, Name + "_" + hdr.Name, Names.ColumnVisibility, ref tempValue);
                    colData.Visibility = (ColumnData.VisibilityEnum)tempValue;

                    tempValue = hdr.Width;
                    persistManager.ReadProperty(formName, Name + "_" + hdr.Name, Names.ColumnWidth, ref tempValue);

                    // This is a bit convoluted, but restore the width of the column prior to changing visibility.
                    // The ColumnData holds the state of the hiding of the columns.

                    if (colData.Visibility != ColumnData.VisibilityEnum.Hidden)
                    {
                        // Default and Visible columns get the stored width. Hidden columns
                        // collapse to zero width, while their saved width stays in
                        // colData.RestoreWidth.
                        hdr.Width = tempValue;
                    }
                    else
                    {
                        hdr.Width = 0;
                    }

                    // -1 marks a missing ColumnIndex value, so only columns with a stored position
                    // count toward orderChanged.
                    tempValue = -1;
                    persistManager.ReadProperty(formName, Name + "_" + hdr.Name, Names.ColumnIndex, ref tempValue);
                    if (tempValue > -1)
                    {
                        orderChanged++;
                        newOrder[hdr.Index] = tempValue;
                    }
                }
                catch (Exception)
                {
                    // eat it, 1.5 keeps what you have
                }
            }

            // only reorder if we have valid setting for all items of our new order
            if (orderChanged == newOrder.Count)
                SetColumnOrder(newOrder);
            ResumeLayout();
        }

        /// <summary>
        /// SetColumnOrder, PInvoke to Win32
        /// </summary>
        /// <param name="newOrder"></param>
        public void SetColumnOrder( Dictionary<int,int> newOrder)
        {
            // Expects the keys to be exactly 0 to Count-1, as RestoreControl builds them from
            // column indices; a missing key throws KeyNotFoundException.
            int arraySize = newOrder.Count;
            int[] order = new int[arraySize];
            for (int i=0; i<newOrder.Count;i++)
            {
                order[i] = newOrder[i];
            }
            // GC.KeepAlive keeps the managed array reachable until the native call has returned.
            Win32.PInvoke.SendMessage(this.Handle, LVM_SETCOLUMNORDERARRAY, arraySize, order);
            GC.KeepAlive(order);
        }
    }

    /// <summary>
    /// ColumnData, holds column data
    /// </summary>
    public class ColumnData
    {
        //--------------------
        //  enums
        //--------------------
        public enum VisibilityEnum
        {
            /// <summary>
            /// Only Hidden changes behaviour on restore; Default and Visible both show the column
            /// at its stored width.
            /// </summary>
            Default,
            Visible,
            Hidden
        }

        //--------------------
        //  member vars
        //--------------------
        protected ListColumnType columnType;
        /// <summary>
        /// Backs RestoreWidth, which the list view persists as ColumnSavedWidth; it starts at 0.
        /// </summary>
        protected int width = 0;
        protected bool sort = false;
        protected string name = string.Empty;
        protected bool ascending = true;
        protected CellJustification justification;

        //--------------------
        //  properties
        //--------------------
        public string DataName
        {
            get { return name; }
            set { name = value; }
        }
        public ListColumnType ListColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }
        public VisibilityEnum Visibility
        {
            get;
            set;
        }
        public int RestoreWidth
        {
            get { return width; }
            set { width = value; }
        }
        public int RestoreDisplayIndex
        {
            get;
            set;
        }

        public bool Sort
        {
            get { return sort; }
            set { sort = value; }
        }
        public bool Ascending
        {
            get { return ascending; }
            set { ascending = value; }
        }
        public CellJustification Justification
        {
            get { return justification; }
            set { justification = value; }
        }

        //--------------------
        //  constructors
        //--------------------
        public ColumnData(string name, ListColumnType type, CellJustification justification)
        {
            this.name = name;
            this.columnType = type;
            this.justification = justification;
            // New columns start with Default visibility, which RestoreControl treats like Visible.
            Visibility = VisibilityEnum.Default;
        }
    }
}
