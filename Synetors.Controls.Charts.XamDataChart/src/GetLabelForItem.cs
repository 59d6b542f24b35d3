/*
 * Declares a callback that maps a data item to its label object.
 */
namespace Synetors.Controls.Charts
{
    internal delegate object GetLabelForItemHandler(object item, bool fromAbbreviator);

}
