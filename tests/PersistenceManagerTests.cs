/*
 * Checks the persistence manager's registry format and its read and write rules. Each value is
 * named form.control.property in one settings key. A bool is stored as 1, and a rectangle is
 * stored as four values with the suffixes X, Y, Width and Height. Reads use ref parameters, so a
 * value that was never stored leaves the caller's variable as it was.
 */
using System.Drawing;
using Quavavan.CoreServices;
using Xunit;

public class PersistenceManagerTests : RegistryTest
{
    public PersistenceManagerTests() : base("ManagerTests") { }

    [Fact]
    public void WrittenValuesAreStoredAsFormControlPropertyAndReadBack()
    {
        var writer = new PersistenceManager();
        writer.WriteProperty("Main", "edit", "Text", "hello");
        writer.WriteProperty("Main", "edit", "Count", 7);
        writer.WriteProperty("Main", "edit", "Checked", true);
        writer.WriteProperty("Main", "edit", "Bounds", new Rectangle(1, 2, 3, 4));

        Assert.Equal("hello", Stored("Main.edit.Text"));
        Assert.Equal(7, Stored("Main.edit.Count"));
        Assert.Equal(1, Stored("Main.edit.Checked"));
        Assert.Equal(new object[] { 1, 2, 3, 4 },
            new[] { Stored("Main.edit.BoundsX"), Stored("Main.edit.BoundsY"), Stored("Main.edit.BoundsWidth"), Stored("Main.edit.BoundsHeight") });

        // A second instance reads the values, so the round trip does not lean on the writer
        // object.
        var reader = new PersistenceManager();
        string text = null;
        int count = 0;
        bool isChecked = false;
        Rectangle bounds = Rectangle.Empty;
        reader.ReadProperty("Main", "edit", "Text", ref text);
        reader.ReadProperty("Main", "edit", "Count", ref count);
        reader.ReadProperty("Main", "edit", "Checked", ref isChecked);
        reader.ReadProperty("Main", "edit", "Bounds", ref bounds);
        Assert.Equal("hello", text);
        Assert.Equal(7, count);
        Assert.True(isChecked);
        Assert.Equal(new Rectangle(1, 2, 3, 4), bounds);
    }

    [Fact]
    public void EmptyNamesAndAnEmptyStringWriteNothing()
    {
        var manager = new PersistenceManager();
        // Each of these calls leaves one name part empty, and none may create a value such as
        // ".edit.Count".
        manager.WriteProperty("", "edit", "Count", 1);
        manager.WriteProperty("Main", "", "Count", 1);
        manager.WriteProperty("Main", "edit", "", 1);
        manager.WriteProperty("Main", "", "Bounds", new Rectangle(1, 2, 3, 4));
        manager.WriteProperty("Main", "edit", "Text", "stored");
        // Writing an empty string leaves the earlier "stored" in place rather than overwriting it.
        manager.WriteProperty("Main", "edit", "Text", "");

        Assert.Null(Stored(".edit.Count"));
        Assert.Null(Stored("Main..Count"));
        Assert.Null(Stored("Main.edit."));
        Assert.Null(Stored("Main..BoundsX"));
        Assert.Equal("stored", Stored("Main.edit.Text"));
    }

    [Fact]
    public void ReadOfWhatWasNeverStoredLeavesTheValuePassedIn()
    {
        var manager = new PersistenceManager();
        string text = "kept";
        int count = 5;
        Rectangle bounds = new Rectangle(1, 2, 3, 4);
        manager.ReadProperty("Main", "edit", "Text", ref text);
        manager.ReadProperty("Main", "edit", "Count", ref count);
        manager.ReadProperty("Main", "edit", "Bounds", ref bounds);
        Assert.Equal("kept", text);
        Assert.Equal(5, count);
        Assert.Equal(new Rectangle(1, 2, 3, 4), bounds);
    }

    [Fact]
    public void BoolReadOfWhatWasNeverStoredLeavesTheValuePassedIn()
    {
        // Starts as true, because a start of false would pass even if a missing value were read as
        // false.
        bool value = true;
        new PersistenceManager().ReadProperty("Main", "edit", "Checked", ref value);
        Assert.True(value);
    }
}
