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
    internal class NativeUIButton : NativeUIComponent
    {
        private NativeUIButtonClickedEventHandler _clicked;
        public override NativeUIComponentBuiltInType Type
        {
            get
            {
                return NativeUIComponentBuiltInType.Button;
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

        public NativeUIButtonDisplayType DisplayType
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
                    return (NativeUIButtonDisplayType)val;
                }
                else
                {
                    return NativeUIButtonDisplayType.Raised;
                }
            }
        }

        protected override void SetNativeValue(UIElementPropertyId property, object value)
        {
            switch (property)
            {
                case UIElementPropertyId.BackgroundColor:
                    this.SetBuiltInValue(NativeUIBuiltInProperties.Background, value);
                    break;
                case UIElementPropertyId.BorderColor:
                    this.SetBuiltInValue(NativeUIBuiltInProperties.BorderColor, value);
                    break;
                default:
                    base.SetNativeValue(property, value);
                    break;
            }
        }

        protected override object GetNativeValue(UIElementPropertyId property)
        {
            switch (property)
            {
                case UIElementPropertyId.BackgroundColor:
                    return this.GetBuiltInValue(NativeUIBuiltInProperties.Background);
                case UIElementPropertyId.BorderColor:
                    return this.GetBuiltInValue(NativeUIBuiltInProperties.BorderColor);
            }
            return base.GetNativeValue(property);
        }

        

        public string Label
        {
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.Label);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.Label, value);
            }
        }

        public NativeUIComponent Content
        {
            get
            {
                return (NativeUIComponent)this.GetBuiltInValue(NativeUIBuiltInProperties.Content);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.Content, value);
            }
        }

        public bool DisableRipple
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.DisableRipple);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DisableRipple, value);
            }
        }

        public bool DisableHover
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.DisableHover);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DisableHover, value);
            }
        }
        public bool DisableFocusStyle
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.DisableFocusStyle);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DisableFocusStyle, value);
            }
        }
        public bool IsDisabled
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.IsDisabled);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.IsDisabled, value);
            }
        }

        public System.Windows.Media.Brush HoverBackgroundColor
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

        public System.Windows.Thickness ContentPadding
        {
            get
            {
                return (System.Windows.Thickness)this.GetBuiltInValue(NativeUIBuiltInProperties.ContentPadding);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ContentPadding, value);
            }
        }

        public bool FillAvailableSpace
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.FillAvailableSpace);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.FillAvailableSpace, value);
            }
        }

        public bool DisablePointer
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.DisablePointer);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DisablePointer, value);
            }
        }

        public bool ClickTunneling
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.ClickTunneling);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ClickTunneling, value);
            }
        }

        public bool StopPropagation
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.StopPropagation);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.StopPropagation, value);
            }
        }

        public System.Windows.CornerRadius CornerRadius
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

        public FontInfo FontInfo
        {
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.FontInfo, value);
            }
            get
            {
                return (FontInfo)this.GetBuiltInValue(NativeUIBuiltInProperties.FontInfo);
            }
        }

        public double MinWidth
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.MinWidth);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.MinWidth, value);
            }
        }

        public NativeUIButtonClickedEventHandler Clicked
        {
            get
            {
                return _clicked;
            }
            set
            {
                NativeUIButtonClickedEventHandler oldValue = _clicked;
                _clicked = value;
                if (_clicked != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.Clicked, oldValue);
                    }
                    if (_clicked != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.Clicked, _clicked);
                    }
                }
            }
        }
    }
}
