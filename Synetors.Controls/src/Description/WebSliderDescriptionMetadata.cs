/*
 * Registers WebSlider with a factory for WebSliderDescription. Its table is the WebSliderBase
 * entries plus its own value, default value, name, validity and two number events. Register
 * registers the base type first. EnsureMetadata then builds the table once and, for a context not
 * yet holding it, marks it and registers the NumberEventArgs metadata that both event entries
 * point to.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSliderDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
            WebNumberEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Copying the base entries first lets the type-level keys below replace the base's
            // __qualifiedNameTS and __tagNameWC; for example, SliderBase becomes Slider.
            WebSliderBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:Slider";
            metadata["__tagNameWC"] = "String:igc-slider";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Value"] = "Number:double";
            metadata["DefaultValue"] = "Unknown";
            metadata["Name"] = "String";
            metadata["Invalid"] = "Boolean";
            // InputRef and ChangeRef share NumberEventHandler and NumberEventArgs and differ only
            // in the event name.
            metadata["InputRef"] = "EventRef:NumberEventHandler:input";
            metadata["InputRef@args"] = "NumberEventArgs";
            metadata["ChangeRef"] = "EventRef:NumberEventHandler:change";
            metadata["ChangeRef@args"] = "NumberEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            WebSliderBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSlider", () => new WebSliderDescription());
            context.Register("WebSlider", _metadata);
        }
    }
}
