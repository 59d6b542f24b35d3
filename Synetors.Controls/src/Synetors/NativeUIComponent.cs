using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Linq;


namespace Synetors
{
    /// <summary>
    /// A base class for a native UI object that represents an element of a visual tree. The class implements some basic functionality of the native elements.
    /// </summary>
    internal partial class NativeUIComponent
    {
        /// <summary>
        /// Gets or sets a parent of the element.
        /// </summary>
        public NativeUIContainer Parent { get; set; }

        /// <summary>
        /// Removes the element from the visual tree of the parent.
        /// </summary>
        public void Remove()
        {
            // Without a parent this does nothing, so calling it on a detached element is harmless
            // and calling it twice only reaches the parent once it is set again.
            if (Parent != null)
                Parent.RemoveChild(this);
        }

        /// <summary>
        /// Returns the desired size that the element wants to have.
        /// </summary>
        /// <returns>The desired size.</returns>
        public Size GetDesiredSize(Size availableSize)
        {
            // The bridge measures the native element; availableSize is passed through unchanged as
            // the layout constraint.
            return this.Bridge.GetDesiredSize(this.NativeElement, availableSize);
        }

        /// <summary>
        /// Returns the bounding rect of the element.
        /// </summary>
        /// <returns>The bounding rect of the element.</returns>
        public Rect GetBoundingRect()
        {
            return this.Bridge.GetBoundingRect(this.NativeElement);
        }

        /// <summary>
        /// Returns whether the element contains the passed element.
        /// </summary>
        /// <param name="element">A native element.</param>
        public bool Contains(Object element)
        {
            return this.Bridge.Contains(this.NativeElement, element);
        }

        /// <summary>
        /// Focus goes through the bridge so each platform can apply its own focus rules to the
        /// native element.
        /// </summary>
        public void Focus()
        {
            this.Bridge.Focus(NativeElement);
        }

        /// <summary>
        /// Same as Focus, but asks the bridge not to scroll the element into view while focusing
        /// it.
        /// </summary>
        internal void FocusWithScrollPrevented()
        {
            this.Bridge.FocusWithScrollPrevented(NativeElement);
        }


        public object Tag { get; internal set; }

        /// <summary>
        /// Gets the built-in native UI component type of the element.
        /// </summary>
        public virtual NativeUIComponentBuiltInType Type { get { return NativeUIComponentBuiltInType.External; } }

        /// <summary>
        /// Resolved by the bridge on every access, so it can differ from NativeElement when the
        /// bridge wraps the element.
        /// </summary>
        protected object MethodTarget
        {
            get { return this.Bridge.GetMethodTarget(this.NativeElement); }
        } 
        
        /// <summary>
        /// Adds a factory of native UI elements.
        /// </summary>
        /// <param name="factory">Native UI factory.</param>
        public static void AddFactory(INativeUIElementFactory factory)
        {
            // Duplicate registrations are ignored, so one factory is consulted at most once for
            // each requested type.
            if (!_factories.Contains(factory))
                _factories.Add(factory);
        }

        /// <summary>
        /// Shared by every component in the process; registration order decides which factory wins
        /// when several support a type.
        /// </summary>
        static List<INativeUIElementFactory> _factories = new List<INativeUIElementFactory>();

        /// <summary>
        /// Returns exactly one entry per requested type, in the same order, with null where no
        /// factory supports the type; flavors must be at least as long as types.
        /// </summary>
        private static INativeUIElementFactory[] GetSupportedFactory(NativeUIComponentBuiltInType[] types,
            NativeUIElementFactoryFlavor[] flavors)
        {
            var ret = new List<INativeUIElementFactory>();
            var supportedFactories = new List<INativeUIElementFactory>();

            for (int i = 0; i < types.Length; i++)
            {
                var type = types[i];
                var flavor = flavors[i];

                // First pass keeps only factories whose flavor matches the request exactly.
                foreach (var factory in _factories)
                {
                    if (factory.Flavor == flavor)
                        supportedFactories.Add(factory);
                }

                foreach (var fac in supportedFactories)
                {
                    // The first matching-flavor factory in registration order that supports the
                    // type is taken.
                    if (fac.SupportsComponent(type))
                    {
                        ret.Add(fac);
                        break;
                    }
                }

                // ret holds one entry per earlier type, so Count - 1 == i means this type was just
                // resolved by a matching flavor.
                if (ret.Count - 1 == i)
                {
                    supportedFactories.Clear();
                    continue;
                }

                // Fallback ignores flavor, so a type with no factory of the requested flavor can
                // still be built by any factory that supports it.
                foreach (var fac in _factories)
                {
                    if (fac.SupportsComponent(type))
                    {
                        ret.Add(fac);
                        break;
                    }
                }

                // The null placeholder keeps ret aligned with types so later indexes still match.
                if (ret.Count - 1 != i)
                    ret.Add(null);

                // The list is reused for the next type and must start empty, or factories of
                // another flavor would leak into its first pass.
                supportedFactories.Clear();
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Returns a value indicating whether the platform supports creation of a native UI component with the specified type and flavor.
        /// </summary>
        /// <param name="type">A value indicating the type of the component.</param>
        /// <param name="flavor">A value indicating the flavor of the component.</param>
        public static bool SupportsComponent(NativeUIComponentBuiltInType type, NativeUIElementFactoryFlavor flavor)
        {
            var factory = GetSupportedFactory(new NativeUIComponentBuiltInType[] { type }, new NativeUIElementFactoryFlavor[] { flavor });
            // Uses the same lookup as creation, including the flavor-agnostic fallback, so true
            // means CreateComponent will find a factory.
            return factory != null && factory.Length > 0 && factory[0] != null;
        }

        /// <summary>
        /// Creates a native UI component with the specified type and flavor.
        /// </summary>
        /// <param name="context">An optional context of the creation.</param>
        /// <param name="type">Type of the native element.</param>
        /// <param name="flavor">Flavor of the native element.</param>
        /// <param name="onCreated">A callback that will be called when the native component is created.</param>
        public static void CreateComponent(object context, NativeUIComponentBuiltInType type, NativeUIElementFactoryFlavor flavor, Action<object> onCreated)
        {
            var factories = GetSupportedFactory(new NativeUIComponentBuiltInType[] { type }, new NativeUIElementFactoryFlavor[] { flavor });

            // When no factory supports the type, onCreated is never invoked, so callers must not
            // wait on it.
            if (factories.Length == 0 || factories[0] == null)
                return;

            factories[0].CreateComponent(context, type, onCreated);
        }

        /// <summary>
        /// Creates a native UI component with the specified type.
        /// </summary>
        /// <param name="context">An optional context of the creation.</param>
        /// <param name="type">Type of the native element.</param>
        /// <param name="onCreated">A callback that will be called when the native component is created.</param>
        public static void CreateComponent(object context, NativeUIComponentBuiltInType type, Action<object> onCreated)
        {
            // None flavor still reaches any supporting factory through the fallback lookup.
            CreateComponent(context, type, NativeUIElementFactoryFlavor.None, onCreated);
        }

        /// <summary>
        /// Creates a native UI component with the specified type and flavor.
        /// </summary>
        /// <param name="context">An optional context of the creation.</param>
        /// <param name="types">Types of the native elements.</param>
        /// <param name="flavors">Flavors of the native elements.</param>
        /// <param name="onCreated">A callback that will be called when the native components are created.</param>
        public static void CreateComponents(object context, NativeUIComponentBuiltInType[] types, NativeUIElementFactoryFlavor[] flavors, Action<object[]> onCreated)
        {
            // Counts both created and unsupported entries; onCreated fires once when it reaches
            // types.Length, whatever order the callbacks arrive in.
            int fullfilledCount = 0;
            var ret = new object[types.Length];
            var factories = GetSupportedFactory(types, flavors);

            for (int i = 0; i < factories.Length; i++)
            {
                var factory = factories[i];
                var type = types[i];
                // Copied per iteration so each callback writes its own slot rather than a shared
                // loop variable.
                var index = i;

                if (factory != null)
                    factory.CreateComponent(context, type, (comp) =>
                    {
                        ret[index] = comp;
                        // Not synchronized, so the counting assumes factory callbacks run on the
                        // same thread.
                        fullfilledCount++;

                        if (fullfilledCount == types.Length)
                            onCreated(ret);
                    });
                else
                {
                    // An unsupported type still counts toward completion, so onCreated receives
                    // null in that slot instead of never firing; with empty types it never fires.
                    ret[i] = null;
                    fullfilledCount++;

                    if (fullfilledCount == types.Length)
                        onCreated(ret);
                }
            }
        }

        /// <summary>
        /// Creates a native UI components with the specified types.
        /// </summary>
        /// <param name="context">An optional context of the creation.</param>
        /// <param name="types">Types of the native elements.</param>
        /// <param name="onCreated">A callback that will be called when the native components are created.</param>
        public static void CreateComponents(object context, NativeUIComponentBuiltInType[] types, Action<object[]> onCreated)
        {
            // Every entry defaults to None, which the lookup treats as a plain flavor match before
            // falling back.
            var flavors = new NativeUIElementFactoryFlavor[types.Length];

            for (int i = 0; i < flavors.Length; i++)
            {
                flavors[i] = NativeUIElementFactoryFlavor.None;
            }

            CreateComponents(context, types, flavors, onCreated);
        }

        /// <summary>
        /// Creates a native UI component with the specified type and flavor synchronously.
        /// </summary>
        /// <param name="context">An optional context of the creation.</param>
        /// <param name="type">Type of the native element.</param>
        /// <param name="flavor">Flavor of the native element.</param>
        /// <param name="onCreated">A callback that will be called when the native component is created.</param>
        public static void CreateComponentSync(object context, NativeUIComponentBuiltInType type, NativeUIElementFactoryFlavor flavor, Action<object> onCreated)
        {
            // Lookup is identical to the asynchronous path; only the factory call differs.
            var factories = GetSupportedFactory(new NativeUIComponentBuiltInType[] { type }, new NativeUIElementFactoryFlavor[] { flavor });

            // As in CreateComponent, an unsupported type returns without invoking onCreated.
            if (factories.Length == 0 || factories[0] == null)
                return;

            factories[0].CreateComponentSync(context, type, onCreated);
        }

        /// <summary>
        /// Creates a native UI component with the specified type synchronously.
        /// </summary>
        /// <param name="context">An optional context of the creation.</param>
        /// <param name="type">Type of the native element.</param>
        /// <param name="onCreated">A callback that will be called when the native component is created.</param>
        public static void CreateComponentSync(object context, NativeUIComponentBuiltInType type, Action<object> onCreated)
        {
            CreateComponentSync(context, type, NativeUIElementFactoryFlavor.None, onCreated);
        }
    }
}
