using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;

namespace Quavavan.CoreServices
{
    /// <summary>
    /// Its PersistenceManager hooks Load and Closing, so bounds, window state and persistable
    /// children are restored on load and saved on close.
    /// </summary>
    public class PersistableForm : Form, IPersistableControl
    {
        protected PersistenceManager persistenceManager;
        /// <summary>
        /// When true, the position is restored but the size stays at the designer size.
        /// </summary>
        protected bool persistLocationOnly = false;

        public PersistableForm()
        {
            persistenceManager = new PersistenceManager(this);
        }

        /// <summary>
        /// Only direct children are visited here; deeper controls are reached through their
        /// persistable parents.
        /// </summary>
        public virtual void SaveControl(string formName, PersistenceManager persistManager)
        {
            // Always save location per monitor
            persistenceManager.WriteProperty(formName, "Form", Names.Bounds, DesktopBounds);
            // Always save state
            persistenceManager.WriteProperty(formName, "Form", Names.WindowState, (int)WindowState);
            foreach (Control ctrl in Controls)
            {
                if (ctrl is IPersistableControl)
                {
                    ((IPersistableControl)ctrl).SaveControl(formName, persistenceManager);
                }
            }
        }

        /// <summary>
        /// Order matters: font first, then bounds and state, then children, so children restore
        /// against the final form size.
        /// </summary>
        public virtual void RestoreControl(string formName, PersistenceManager persistenceManager)
        {
            // Rather than picking up the designer font, always use the Message Box font
            try
            {
                // Apply the system message box font
                SelectSystemFont(this);

                // Keep the designer size for location-only persistence
                Size minimumSize = this.Size;

                // Pick up at least the designer size
                Rectangle bounds = this.Bounds;

                // First just get the persisted bounds
                persistenceManager.ReadProperty(formName, "Form", Names.Bounds, ref bounds);
                int windowState = (int)FormWindowState.Normal;
                persistenceManager.ReadProperty(formName, "Form", Names.WindowState, ref windowState);
                if (windowState != (int)FormWindowState.Normal)
                {
                    // Ignore these bounds because state is not normal and assume that screen has not been
                    // upsized or downsized (such that the restore bounds would be invalid
                    bounds.X = this.Location.X;
                    bounds.Y = this.Location.Y;
                    bounds.Width = this.Width;
                    bounds.Height = this.Height;
                }

                // First find out which screen holds the window
                Rectangle currentScreenRectangle = Screen.GetWorkingArea(this);
                Rectangle bottomRightScreenRectangle = Screen.GetWorkingArea(this);
                Rectangle topRightScreenRectangle = Screen.GetWorkingArea(this);

                Screen[] screens = Screen.AllScreens;
                int upperBound = screens.GetUpperBound(0);
                // The bottom-right test point, e.g. bounds (100,50,800,600) give (900,650).
                int testX = bounds.X + bounds.Width;
                int testY = bounds.Y + bounds.Height;

                int i = 0;
                bool topLeftMonitor = false;
                bool bottomRightMonitor = false;
                // A screen holding the top-left corner wins at once. Otherwise the last screen
                // holding the bottom-right corner is used, then the last holding the top-right
                // corner, else the form's current screen.
                for (i = 0; i <= upperBound; i++)
                {
                    currentScreenRectangle = screens[i].WorkingArea;
                    if ((bounds.X >= currentScreenRectangle.X) &&
                        (bounds.X < (currentScreenRectangle.X + currentScreenRectangle.Width)) &&
                        (bounds.Y >= currentScreenRectangle.Y) &&
                        (bounds.Y < (currentScreenRectangle.Y + currentScreenRectangle.Height)))
                    {
                        // top left point contained within screen
                        topLeftMonitor = true;
                        break;
                    }
                    if ((testX >= currentScreenRectangle.X) &&
                        (testX < (currentScreenRectangle.X + currentScreenRectangle.Width)) &&
                        (testY >= currentScreenRectangle.Y) &&
                        (testY < (currentScreenRectangle.Y + currentScreenRectangle.Height)))
                    {
                        // right bottom point contained within screen
                        bottomRightMonitor = true;
                        bottomRightScreenRectangle = currentScreenRectangle; // best we can do is leave it here
                    }
                    if ((testX >= currentScreenRectangle.X) &&
                        (testX < (currentScreenRectangle.X + currentScreenRectangle.Width)) &&
                        (bounds.Y >= currentScreenRectangle.Y) &&
                        (bounds.Y < (currentScreenRectangle.Y + currentScreenRectangle.Height)))
                    {
                        // right top point contained within screen
                        topRightScreenRectangle = currentScreenRectangle;
                    }
                }

                // Fall back to the screen holding the bottom right, else the top right point
                if (!topLeftMonitor)
                {
                    if (bottomRightMonitor)
                    {
                        currentScreenRectangle = bottomRightScreenRectangle;
                    }
                    else
                    {
                        currentScreenRectangle = topRightScreenRectangle;
                    }
                }


                // Make sure any saved settings are within the working area of at least one
                // of the users monitors.
                // Now we ensure that some portion of this new window will still be visible
                int maxX = currentScreenRectangle.X + currentScreenRectangle.Width - 20;
                int maxY = currentScreenRectangle.Y + currentScreenRectangle.Height - 20;
                // Keeps at least 20 pixels of the window on the chosen screen, e.g. on a 1920-wide
                // area at X 0, X 1950 becomes 1900 and X -50 becomes 0.
                bounds.X = Math.Max(currentScreenRectangle.X, Math.Min(bounds.X, maxX));
                bounds.Y = Math.Max(currentScreenRectangle.Y, Math.Min(bounds.Y, maxY));

                // Limit width to the chosen screen
                bounds.Width = Math.Max(this.MinimumSize.Width, Math.Min(Math.Abs(bounds.Width), currentScreenRectangle.Width));
                // Limit height to the chosen screen
                bounds.Height = Math.Max(this.MinimumSize.Height, Math.Min(Math.Abs(bounds.Height), currentScreenRectangle.Height));

                // Width and height above are capped at the screen size but floored at MinimumSize,
                // and the floor wins. The designer size set here is not clamped to the screen.
                if (persistLocationOnly) bounds.Size = minimumSize;

                DesktopBounds = bounds;
                if (windowState == (int)FormWindowState.Minimized)
                {
                    // Don't persist as minimized because 1.5
                    // runs into all kind of problems with modal dialogs, etc. and
                    // mininmize on its own when clicked distracting.
                    WindowState = FormWindowState.Normal;
                }
                else
                {
                    // Restore prior windows state, even if maximized
                    WindowState = (FormWindowState)windowState;
                }

                // Does the form contain any controls that need Saving or Restoring?
                foreach (Control ctrl in Controls)
                {
                    // A NullReferenceException anywhere ends the rest of the restore silently;
                    // steps already applied stay.
                    if (ctrl is IPersistableControl)
                    {
                        ((IPersistableControl)ctrl).RestoreControl(formName, persistenceManager);
                    }
                }
            }
            catch (System.NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Recursive, children first. Each control keeps its size and style and only takes the
        /// message box font's family.
        /// </summary>
        protected void SelectSystemFont(Control c)
        {
            // Walk through the children first
            foreach (Control child in c.Controls)
            {
                SelectSystemFont(child);
            }

            Font oldFont = c.Font;
            using (Font systemFont = SystemFonts.MessageBoxFont)
                c.Font = new Font(systemFont.FontFamily.Name, oldFont.Size, oldFont.Style);
        }
    }
}
