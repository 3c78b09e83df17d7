/*
 * A split container that persists its orientation and splitter distance and forwards save and
 * restore to the persistable controls inside each panel, appending its own Name to the prefix. It
 * also puts keyboard focus back after a splitter drag. InitializeMinimumSize derives the minimum
 * sizes from the first control in each panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Quavavan.CoreServices
{
    public class PersistableSplitContainer : SplitContainer, IPersistableControl
    {
        /// <summary>
        /// Native handle of the window that had focus, captured on mouse down and cleared once
        /// focus is restored on mouse up; IntPtr.Zero means there is nothing to restore.
        /// </summary>
        protected IntPtr focusControl = IntPtr.Zero;

        public PersistableSplitContainer()
            : base()
        {
        }

        public virtual void InitializeMinimumSize()
        {
            SuspendLayout();

            // Match settings of designer when not persisting
            SplitterWidth = 3;
            // Only each panel's first control counts, and an empty panel contributes a zero size.
            Size panel1Size = new Size(0, 0);
            Size panel2Size = new Size(0, 0);

            if (Panel1.Controls.Count > 0)
                panel1Size = Panel1.Controls[0].MinimumSize;
            if (Panel2.Controls.Count > 0)
                panel2Size = Panel2.Controls[0].MinimumSize;

            // Vertical means the panels sit side by side, so their widths add up and the taller
            // panel sets the height. For example, minimum widths of 200 and 150 with the 3-pixel
            // splitter give a minimum width of 353.
            if (Orientation == Orientation.Vertical)
            {
                MinimumSize = new Size(panel1Size.Width + panel2Size.Width + SplitterWidth,
                                        Math.Max(panel1Size.Height, panel2Size.Height) + SplitterWidth);
                // Moves the splitter out to at least panel 1's minimum before that minimum is
                // applied.
                SplitterDistance = Math.Max(SplitterDistance, panel1Size.Width);
                Panel1MinSize = panel1Size.Width;
                Panel2MinSize = panel2Size.Width;
            }
            else
            {
                MinimumSize = new Size(Math.Max(panel1Size.Width, panel2Size.Width) + SplitterWidth,
                                        panel1Size.Height + panel2Size.Height + SplitterWidth);
                SplitterDistance = Math.Max(SplitterDistance, panel1Size.Height);
                Panel1MinSize = panel1Size.Height;
                Panel2MinSize = panel2Size.Height;
            }

            ResumeLayout();
        }


        #region IPersistableControl Members

        public virtual void SaveControl(string formName, PersistenceManager persistManager)
        {
            persistManager.WriteProperty(formName, Name, Names.SplitterDistance, SplitterDistance);
            persistManager.WriteProperty(formName, Name, Names.SplitterOrientation, (int)Orientation);

            // A SplitContainer's Controls are its two panels, so this loop reaches the panels'
            // children. The prefix gains only this container's Name, not a panel name.
            foreach (Control ctrl in Controls)
            {
                foreach (Control child in ctrl.Controls)
                {
                    if (child is IPersistableControl)
                    {
                        // Need to pass through whole path
                        // of formName.SplitterControlName.panelName.controlName
                        // In the case of DBMC we have
                        // DBMC.00_splitContainerHorizontal.splitContainer2.DBMCSelectControl
                        ((IPersistableControl)child).SaveControl(formName + "." + Name, persistManager);
                    }
                }
            }
        }

        public virtual void RestoreControl(string formName, PersistenceManager persistManager)
        {
            SuspendLayout();

            // A NullReferenceException here skips the remaining splitter settings, but the child
            // restore below still runs.
            try
            {
                // Orientation is restored before the distance, because the distance is measured
                // along the orientation's axis.
                int intTemp = (int)Orientation;
                persistManager.ReadProperty(formName, Name, Names.SplitterOrientation, ref intTemp);
                Orientation = (Orientation)intTemp;

                intTemp = SplitterDistance;
                persistManager.ReadProperty(formName, Name, Names.SplitterDistance, ref intTemp);
                SplitterDistance = intTemp;
            }
            catch (System.NullReferenceException)
            {
            }

            foreach (Control ctrl in Controls)
            {
                foreach (Control child in ctrl.Controls)
                {
                    if (child is IPersistableControl)
                    {
                        // Need to pass through whole path
                        // of formName.SplitterControlName.panelName.controlName
                        // In the case of DBMC we have
                        // DBMC.00_splitContainerHorizontal.splitContainer2.DBMCSelectControl
                        ((IPersistableControl)child).RestoreControl(formName + "." + Name, persistManager);
                    }
                }
            }

            ResumeLayout();
        }

        #endregion

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Captures the focused window before the base handler starts the splitter drag.
            focusControl = Win32.PInvoke.GetFocus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Dragging the sash moves the focus to another control,
            // so give the focus back to the control that held it before.
            base.OnMouseUp(e);
            // Focus is reset only when a handle was captured on mouse down, and the handle is then
            // cleared so that a later mouse up without a press changes nothing.
            if (focusControl != IntPtr.Zero)
            {
                Win32.PInvoke.SetFocus(focusControl);
                focusControl = IntPtr.Zero;
            }
        }
    }
}
