/*
 * Horizontal alignment for cell contents, given to each list column's data.
 */
namespace Quavavan.CoreServices
{
    public enum CellJustification
    {
        Left,
        Center,
        Right
    }
}
