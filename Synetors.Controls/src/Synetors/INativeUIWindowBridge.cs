/*
 * Internal window bridge that adds and removes event listeners and reads width and height.
 * AddEventListener, GetWidth and GetHeight each also have an overload that takes an element
 * object.
 */
using System;

namespace Synetors
{
    internal interface INativeUIWindowBridge
    {
        void AddEventListener(NativeUIBuiltInEvents ev, Action<Object> listener);

        void AddEventListener(NativeUIBuiltInEvents ev, Action<Object> listener, Object element);

        void RemoveEventListener(NativeUIBuiltInEvents ev, Action<Object> listener);

        double GetWidth();

        double GetWidth(Object element);

        double GetHeight();

        double GetHeight(Object element);
    }
}
