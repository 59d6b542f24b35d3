/*
 * One registration held by DescriptionRef: container, target object, property name, and the
 * handler that NotifyChanged calls.
 */
namespace Synetors.Controls.Description
{
    internal class RefValueChangedTarget
    {
        public object Target { get; set; }
        public string PropertyName { get; set; }
        public DescriptionRefValueChangedEventHandler Handler { get; set; }
        public object Container { get; set; }
    }
}
