/*
 * Checks three things about a persistable split container. Its splitter distance, orientation and
 * a nested tab control's page come back after the form is reopened. Its minimum sizes come from
 * the first control in each panel. Keyboard focus held at mouse-down is given back at mouse-up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Quavavan.CoreServices.Win32;
using Xunit;

public class SplitContainerTests : RegistryTest
{
    public SplitContainerTests() : base("SplitContainerTests") { }

    /// <summary>
    /// Exposes the protected mouse handlers, so a test can press and release without real input.
    /// </summary>
    private class MouseSplitContainer : PersistableSplitContainer
    {
        public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }
        public void Release() { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }
    }

    private static PersistableSplitContainer ShowSplit()
    {
        var split = new PersistableSplitContainer { Name = "split", Size = new Size(600, 400) };
        split.Panel2.Controls.Add(new PersistableTabControl { Name = "tabs", TabPages = { "a", "b", "c" } });
        var form = new PersistableForm { Name = "Main", ClientSize = new Size(700, 500) };
        form.Controls.Add(split);
        Show(form);
        return split;
    }

    [Fact]
    public void DistanceOrientationAndChildrenComeBack()
    {
        var split = ShowSplit();
        split.Orientation = Orientation.Horizontal;
        split.SplitterDistance = 150;
        ((TabControl)split.Panel2.Controls[0]).SelectedIndex = 2;
        split.FindForm().Close();
        Assert.Equal(2, Stored("Main.split.tabs.SelectedTabIndex"));

        split = ShowSplit();
        Assert.Equal(Orientation.Horizontal, split.Orientation);
        Assert.Equal(150, split.SplitterDistance);
        Assert.Equal(2, ((TabControl)split.Panel2.Controls[0]).SelectedIndex);
        split.FindForm().Close();
    }

    [Theory]
    [InlineData(Orientation.Vertical, 503, 153, 200, 300)]
    [InlineData(Orientation.Horizontal, 303, 253, 100, 150)]
    public void InitializeMinimumSizeFollowsTheFirstControlOfEachPanel(Orientation orientation,
        int minimumWidth, int minimumHeight, int panel1MinSize, int panel2MinSize)
    {
        var split = new PersistableSplitContainer { Orientation = orientation, Size = new Size(800, 600) };
        split.Panel1.Controls.Add(new Control { MinimumSize = new Size(200, 100) });
        split.Panel2.Controls.Add(new Control { MinimumSize = new Size(300, 150) });
        split.InitializeMinimumSize();
        Assert.Equal(new Size(minimumWidth, minimumHeight), split.MinimumSize);
        Assert.Equal(panel1MinSize, split.Panel1MinSize);
        Assert.Equal(panel2MinSize, split.Panel2MinSize);
    }

    [Fact]
    public void FocusHeldAtMouseDownIsGivenBackAtMouseUp()
    {
        var split = new MouseSplitContainer();
        // Focus moves to 99 between press and release, so a result of 1234 shows release set back
        // the focus captured at press.
        PInvoke.SetFocus(new IntPtr(1234));
        split.Press();
        PInvoke.SetFocus(new IntPtr(99));
        split.Release();
        Assert.Equal(new IntPtr(1234), PInvoke.GetFocus());
    }
}
