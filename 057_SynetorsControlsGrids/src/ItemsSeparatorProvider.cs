using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Stores a separator on an element through an attached property. It also keeps a static map
    /// from each separator to the ItemsControls that use it, so only one separator is visible at a
    /// time.
    /// </summary>
    public static class ItemsSeparatorProvider
    {
        #region Private fields

        /// <summary>
        /// Both the separators and the controls are held weakly, so this static map never keeps
        /// either one alive.
        /// </summary>
        private static Dictionary<WeakReference, IList<WeakReference>> _separatorControls =
            new Dictionary<WeakReference, IList<WeakReference>>();

        #endregion


        #region Dependency properties

        /// <summary>
        /// Identifies the attached Separator dependency property.
        /// </summary>
        public static readonly DependencyProperty SeparatorProperty =
            DependencyProperty.RegisterAttached(
            "Separator", typeof(IItemSeparator), typeof(ItemsSeparatorProvider),
            new PropertyMetadata(OnSeparatorChanged));

        /// <summary>
        /// Only ItemsControls are registered. On other elements the value is stored but never
        /// tracked. The old separator is hidden before it is unregistered, so it does not stay on
        /// screen for a control that has moved on.
        /// </summary>
        private static void OnSeparatorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var itemsControl = obj as ItemsControl;
            if (itemsControl != null)
            {
                if (e.NewValue != null)
                {
                    var newSeparator = e.NewValue as IItemSeparator;
                    if (newSeparator != null)
                    {
                        RegisterSeparatorForItemsControl(newSeparator, itemsControl);
                    }
                }

                if (e.OldValue != null)
                {
                    var oldSeparator = (e.OldValue as IItemSeparator);
                    if (oldSeparator != null)
                    {
                        oldSeparator.Hide();
                        UnregisterSeparatorForItemsControl(oldSeparator, itemsControl);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Separator property value for the element.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IItemSeparator GetSeparator(DependencyObject obj)
        {
            return (IItemSeparator)obj.GetValue(SeparatorProperty);
        }

        /// <summary>
        /// Sets the Separator property value for the element.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetSeparator(DependencyObject obj, IItemSeparator value)
        {
            obj.SetValue(SeparatorProperty, value);
        }
        #endregion


        #region Public methods
        /// <summary>
        /// Shows the existed separator for the element by provided mouse position.
        /// </summary>
        /// <param name="mousePosition">The methods shows the separator on precalculated position.</param>
        /// <param name="parentControl">The parent control used to calculate the positio of the separator.</param>
        /// <param name="separator">The separator displayed on the parent element/</param> 
        /// <returns>The previouesly showed separator for the parent control.</returns>
        public static IItemSeparator ShowSeparator(FrameworkElement parentControl, Point mousePosition, IItemSeparator separator)
        {
            // Replacing the value fires OnSeparatorChanged, which hides the old separator and
            // moves the registration to the new one.
            IItemSeparator result = GetSeparator(parentControl);
            if (result != separator)
            {
                SetSeparator(parentControl, separator);
            }
            
            // separator must not be null. Show runs even when the separator is unchanged, so its
            // position follows the mouse.
            separator.Show(parentControl, mousePosition);
            return result;
        }

        /// <summary>
        /// Shows the existed separator for the element by provided mouse position.
        /// </summary>
        /// <param name="mousePosition">The methods shows the separator on precalculated position.</param>
        /// <param name="parentControl">The parent control used to calculate the positio of the separator.</param>
        /// <returns>The previouesly showed separator for the parent control.</returns>
        public static IItemSeparator ShowSeparator(FrameworkElement parentControl, Point mousePosition)
        {
            // Does nothing unless the attached separator was registered. That only happens when
            // parentControl is an ItemsControl.
            IItemSeparator result = GetSeparator(parentControl);
            if (result != null)
            {
                if (_separatorControls.ContainsKey(result))
                {
                    // Hides every other tracked separator, so only one drop marker is visible at a
                    // time.
                    foreach (var key in _separatorControls.Keys)
                    {
                        var separator = key.Target as IItemSeparator;
                        if (separator != null && !separator.Equals(result))
                        {
                            separator.Hide();
                        }
                    }

                    result.Show(parentControl, mousePosition);
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the separator for the provided parent control by provided type.
        /// </summary>
        /// <param name="mousePosition">The methods shows the separator on precalculated position.</param>
        /// <param name="parentControl">The parent control used to calculate the positio of the separator.</param>
        /// <param name="separatorType">The type of the separator that the methods shows.</param>
        /// <param name="constructorParameters">The construcorr parameters for the separator if it created.</param>
        /// <returns>The separator for the provided element if the separator exists.</returns> 
        public static IItemSeparator ShowSeparator(FrameworkElement parentControl, Point mousePosition, System.Type separatorType, params object[] constructorParameters)
        {
            // An attached separator is reused as it is, and separatorType and the arguments are
            // ignored.
            IItemSeparator separator = GetSeparator(parentControl);
            if (separator != null)
            {
                ShowSeparator(parentControl, mousePosition);
                return separator;
            }
            else
            {
                if (typeof(IItemSeparator).IsAssignableFrom(separatorType))
                {
                    // Argument types come from the runtime type of each argument, so a constructor
                    // with exactly those parameter types must exist. For example, one Color picks
                    // PanelItemsSeparator(Color), and no arguments picks its parameterless
                    // constructor. A null argument throws on GetType. The EmptyTypes branch is
                    // taken only when null is passed explicitly, because an empty params call
                    // gives an empty array.
                    System.Type[] argumentTypes = constructorParameters == null ? System.Type.EmptyTypes : new System.Type[constructorParameters.Length];
                    if (constructorParameters != null)
                    {
                        for (int i = 0; i < constructorParameters.Length; i++)
                        {
                            argumentTypes[i] = constructorParameters[i].GetType();
                        }
                    }

                    ConstructorInfo ctor = separatorType.GetConstructor(argumentTypes);

                    // Returns null when the type does not implement IItemSeparator or has no
                    // matching public constructor.
                    if (ctor != null)
                    {
                        separator = (IItemSeparator)ctor.Invoke(constructorParameters);
                        // Attaches the new separator through the property, which registers it when
                        // parentControl is an ItemsControl.
                        ShowSeparator(parentControl, mousePosition, separator);
                        return separator;
                    }
                }
            }

            return null;
        }
        
        #endregion

        #region Service functions

        private static void RegisterSeparatorForItemsControl(IItemSeparator separator, ItemsControl itemsControl)
        {
            IList<WeakReference> items;
            if (_separatorControls.TryGetValue(separator, out items))
            {
                // Contains also prunes entries for controls that have been collected.
                if (!items.Contains(itemsControl))
                {
                    items.Add(itemsControl);
                }
            }
            else
            {
                // A List<ItemsControl> is not an IList<WeakReference>, so this binds to the
                // extension that wraps each control weakly.
                List<ItemsControl> itemsBuffer = new List<ItemsControl>() { itemsControl };
                _separatorControls.Add(separator, itemsBuffer);
            }
        }

        private static void UnregisterSeparatorForItemsControl(IItemSeparator separator, ItemsControl itemsControl)
        {
            IList<WeakReference> items;
            if (_separatorControls.TryGetValue(separator, out items))
            {
                if (items.Contains(itemsControl))
                {
                    items.Remove(itemsControl);
                }
            }
        }
        #endregion
    }
}
