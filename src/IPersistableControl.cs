namespace Quavavan.CoreServices
{
    /// <summary>
    /// A control that saves its state, and that of its persistable children, through a
    /// PersistenceManager under the given form name.
    /// </summary>
    public interface IPersistableControl
    {
        void SaveControl(string formName, PersistenceManager persistManager);
        void RestoreControl(string formName, PersistenceManager persistManager);
    }
}
