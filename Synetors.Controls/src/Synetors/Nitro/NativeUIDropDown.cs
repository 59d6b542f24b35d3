using Synetors.Core.BuiltInComponents;
using Synetors.Core.BuiltInModels;
using System;
using System.Windows;

#if IGNITE_UI_NATIVE_API
namespace Synetors.Nitro
#else
namespace Synetors
#endif
{
    internal class NativeUIDropDown : NativeUIComponent
    {
        private NativeUIDropDownSelectedValueChangedEventHandler _selectedValueChanged;

        public override NativeUIComponentBuiltInType Type
        {
            get
            {
                return NativeUIComponentBuiltInType.DropDown;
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

        public NativeUIDropDownSelectedValueChangedEventHandler SelectedValueChanged
        {
            get
            {
                return _selectedValueChanged;
            }
            set
            {
                NativeUIDropDownSelectedValueChangedEventHandler oldValue = _selectedValueChanged;
                _selectedValueChanged = value;
                if (_selectedValueChanged != oldValue)
                {
                    if (oldValue != null)
                    {

                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.SelectedValueChanged, oldValue);
                    }
                    if (_selectedValueChanged != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.SelectedValueChanged, _selectedValueChanged);
                    }
                }
            }
        }

        

        public string Value
        {
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SelectedValue, value);
            }
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.SelectedValue);
            }
        }

        public object DataSource
        {
            get
            {
                return this.GetBuiltInValue(NativeUIBuiltInProperties.DataSource);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DataSource, value);
            }
        }
    }
}
