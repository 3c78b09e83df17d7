/*
 * Checks that constructing a logged exception writes one error entry to the Application event log,
 * holding the message, the inner exception and the stack trace.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quavavan.CoreServices;
using Xunit;

public class LoggedExceptionTests
{
    private static EventLogEntry LoggedEntry(Action create)
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Mono's "local:" event log setting sends writes to files under a fresh temporary
        // directory, so each test reads only its own entry.
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
        try
        {
            create();
            // Single fails the test if creating the exception wrote no entry or more than one.
            return new EventLog("Application").Entries.Cast<EventLogEntry>().Single();
        }
        finally
        {
            // Clears the variable and deletes the directory even when the create call throws.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void CreatingOneWritesAnErrorEntryWithTheInnerExceptionAndTheStackTrace()
    {
        EventLogEntry entry = LoggedEntry(() => new LoggedException("save failed", new InvalidOperationException("disk full")));
        Assert.Equal(EventLogEntryType.Error, entry.EntryType);
        Assert.Equal("Quavavan", entry.Source);
        Assert.Contains("save failed", entry.Message);
        Assert.Contains("System.InvalidOperationException: disk full", entry.Message);
        Assert.Contains(nameof(CreatingOneWritesAnErrorEntryWithTheInnerExceptionAndTheStackTrace), entry.Message);
    }

    [Fact]
    public void MethodNotImplementedExceptionWritesItsMessage()
    {
        EventLogEntry entry = LoggedEntry(() => new MethodNotImplementedException("Print is not implemented"));
        Assert.Equal(EventLogEntryType.Error, entry.EntryType);
        Assert.Contains("Print is not implemented", entry.Message);
    }
}
