/*
 * Old and new value handed to each handler by DescriptionRef.NotifyChanged.
 */
namespace Synetors.Controls.Description
{
    internal class DescriptionRefValueChangedEventArgs
    {
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }
}
