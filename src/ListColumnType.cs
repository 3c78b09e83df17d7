namespace Quavavan.CoreServices
{
    /// <summary>
    /// The kind of data a list view column shows.
    /// </summary>
    public enum ListColumnType
    {
        Text,
        Number,
        Date
    }
}
