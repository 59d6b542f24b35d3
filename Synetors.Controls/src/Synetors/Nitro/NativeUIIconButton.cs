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
    internal class NativeUIIconButton : NativeUIButton
    {
        public override NativeUIComponentBuiltInType Type
        {
            get
            {
                return NativeUIComponentBuiltInType.IconButton;
            }
        }

        public string CollectionName
        {
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.CollectionName);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.CollectionName, value);
            }
        }

        public string IconName
        {
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.IconName);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.IconName, value);
            }
        }

        public double ViewBoxLeft
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.ViewBoxLeft);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ViewBoxLeft, value);
            }
        }

        public double ViewBoxTop
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.ViewBoxTop);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ViewBoxTop, value);
            }
        }

        public double ViewBoxWidth
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.ViewBoxWidth);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ViewBoxWidth, value);
            }
        }

        public double ViewBoxHeight
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.ViewBoxHeight);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ViewBoxHeight, value);
            }
        }

        public double IconWidth
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.IconWidth);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.IconWidth, value);
            }
        }

        public double IconHeight
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.IconHeight);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.IconHeight, value);
            }
        }
        
        
    }
}
