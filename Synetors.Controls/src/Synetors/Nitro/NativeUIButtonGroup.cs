using Synetors.Controls.Theming.Implementation;
using Synetors.Core.BuiltInComponents;
using Synetors.Core.BuiltInModels;
using System;
using System.Windows;
using System.Windows.Media;

#if IGNITE_UI_NATIVE_API
namespace Synetors.Nitro
#else
namespace Synetors
#endif
{
    internal class NativeUIButtonGroup : NativeUIComponent
    {
        private NativeUIButtonGroupSelectionChangedEventHandler _selectionChanged;

        public override NativeUIComponentBuiltInType Type
        {
            get
            {
                return NativeUIComponentBuiltInType.ButtonGroup;
            }
        }


        public int[] SelectedIndices
        {
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SelectedIndices, value);
            }
            get
            {
                return (int[])this.GetBuiltInValue(NativeUIBuiltInProperties.SelectedIndices);
            }
        }


        public NativeUIDisplayDensity DesiredDisplayDensity
        {
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.Density, value);
            }
            get
            {
                object val = this.GetBuiltInValue(NativeUIBuiltInProperties.Density);

                if (val != null)
                {
                    return (NativeUIDisplayDensity)val;
                }
                else
                {
                    return NativeUIDisplayDensity.Comfortable;
                }
            }
        }

        public NativeUIButtonGroupDisplayType DisplayType
        {
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DisplayType, value);
            }
            get
            {
                object val = this.GetBuiltInValue(NativeUIBuiltInProperties.DisplayType);

                if (val != null)
                {
                    return (NativeUIButtonGroupDisplayType)val;
                }
                else
                {
                    return NativeUIButtonGroupDisplayType.Outlined;
                }
            }
        }

        public bool IsDisabled
        {
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.IsDisabled, value);
            }
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.IsDisabled);
            }
        }

        public System.Windows.Media.Brush ItemHoverBackgroundColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.HoverBackground);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.HoverBackground, value);
            }
        }

        public System.Windows.Media.Brush ItemBorderColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.ItemBorderColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ItemBorderColor, value);
            }
        }

        public System.Windows.CornerRadius ItemCornerRadius
        {
            get
            {
                return (System.Windows.CornerRadius)this.GetBuiltInValue(NativeUIBuiltInProperties.CornerRadius);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.CornerRadius, value);
            }
        }

        public INativeUIButtonGroupBridge ButtonGroupBridge
        {
            get { return (INativeUIButtonGroupBridge)Bridge; }
        }

        internal void AddButton(NativeUIButton button)
        {
            this.ButtonGroupBridge.AddButton(MethodTarget, button);
        }

        internal void UpdateButton(int index, NativeUIButton button)
        {
            this.ButtonGroupBridge.UpdateButton(MethodTarget, index, button);
        }

        internal void InsertButton(int index, NativeUIButton button)
        {
            this.ButtonGroupBridge.InsertButton(MethodTarget, index, button);
        }
        internal void RemoveButton(int index)
        {
            this.ButtonGroupBridge.RemoveButton(MethodTarget, index);
        }
        internal NativeUIButton GetButtonAt(int index)
        {
            return this.ButtonGroupBridge.GetButtonAt(MethodTarget, index);
        }



        public NativeUIButtonGroupSelectionChangedEventHandler SelectionChanged
        {
            get
            {
                return _selectionChanged;
            }
            set
            {
                NativeUIButtonGroupSelectionChangedEventHandler oldValue = _selectionChanged;
                _selectionChanged = value;
                if (_selectionChanged != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.SelectedValueChanged, oldValue);
                    }
                    if (_selectionChanged != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.SelectedValueChanged, _selectionChanged);
                    }
                }
            }
        }

        public void ClearSelection()
        {
            this.ButtonGroupBridge.ClearSelection(this.MethodTarget);
        }

    }
}
