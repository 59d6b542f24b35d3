/*
 * Reads and writes one named property on a given object, and exposes its name and type.
 */
namespace Synetors.Calculations
{
    using System;

    internal interface IItemPropertyValueAccessor
    {
        object GetValue(object obj);
        void SetValue(object obj, object value);

        string Name { get; }

        Type PropertyType { get; }
    }
}
