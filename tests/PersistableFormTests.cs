/*
 * Checks three things about a form with a given name. Closing saves its bounds and window state,
 * and a new instance restores them on load. Off-screen bounds are pulled back onto the working
 * area, and a stored minimized state is ignored.
 */
using System.Drawing;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Xunit;

public class PersistableFormTests : RegistryTest
{
    public PersistableFormTests() : base("FormTests") { }

    [Fact]
    public void ClosingSavesBoundsAndStateAndANewInstanceRestoresThemOnLoad()
    {
        var first = Show(new PersistableForm { Name = "Main" });
        first.DesktopBounds = new Rectangle(100, 120, 400, 300);
        first.Close();
        Assert.Equal((int)FormWindowState.Normal, Stored("Main.Form.WindowState"));

        var second = Show(new PersistableForm { Name = "Main" });
        Assert.Equal(new Rectangle(100, 120, 400, 300), second.DesktopBounds);
        second.Close();
    }

    [Fact]
    public void PositionOffEveryScreenComesBackOnTheWorkingArea()
    {
        // A rectangle at (5000, -5000) lies off the screen; the asserts allow the corner up to 20
        // pixels in from the right and bottom edges.
        new PersistenceManager().WriteProperty("Main", "Form", Names.Bounds, new Rectangle(5000, -5000, 400, 300));

        var form = Show(new PersistableForm { Name = "Main" });
        Rectangle area = Screen.GetWorkingArea(form);
        Assert.InRange(form.DesktopBounds.X, area.X, area.Right - 20);
        Assert.InRange(form.DesktopBounds.Y, area.Y, area.Bottom - 20);
        form.Close();
    }

    [Fact]
    public void StoredMinimizedStateComesBackNormalAndItsBoundsAreNotApplied()
    {
        var manager = new PersistenceManager();
        manager.WriteProperty("Main", "Form", Names.Bounds, new Rectangle(100, 120, 400, 300));
        manager.WriteProperty("Main", "Form", Names.WindowState, (int)FormWindowState.Minimized);

        // The size of 250 by 200 staying after load shows the stored 400 by 300 bounds were
        // skipped along with the minimized state.
        var form = Show(new PersistableForm { Name = "Main", Size = new Size(250, 200) });
        Assert.Equal(FormWindowState.Normal, form.WindowState);
        Assert.Equal(new Size(250, 200), form.Size);
        form.Close();
    }
}
