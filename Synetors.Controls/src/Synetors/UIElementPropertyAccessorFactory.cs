/*
 * Supplies per-property accessors through a lazily created singleton factory; each accessor reads
 * or writes one property on a target given as object.
 */
namespace Synetors
{
    internal abstract class UIElementPropertyAccessorFactory
    {
        private static UIElementPropertyAccessorFactory _instance;

        public static UIElementPropertyAccessorFactory Instance
        {
            get
            {
                // Instance is created on first read and is always a
                // PlatformUIElementPropertyAccessorFactory; the check-then-assign takes no lock.
                if (_instance == null)
                    _instance = new PlatformUIElementPropertyAccessorFactory();
                return _instance;
            }
        }

        /// <summary>
        /// The target type picks which kind of object the returned accessor works on; NativeUI
        /// always asks for NativeView.
        /// </summary>
        public abstract UIElementPropertyAccessor GetPropertyAccessor(UIElementPropertyId property, AnimationKeyFrameEffectTargetType targetType);
    }

    internal abstract class UIElementPropertyAccessor
    {
        public UIElementPropertyId Id 
        {
            get;
            // The id can be assigned only within this assembly.
            internal set;
        }

        public abstract void SetValue(object target, object value);

        public abstract object GetValue(object target);
    }
}
