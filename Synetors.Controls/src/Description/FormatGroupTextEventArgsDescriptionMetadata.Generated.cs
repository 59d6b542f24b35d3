/*
 * Describes FormatGroupTextEventArgs to a TypeDescriptionContext. The map has four property
 * entries, three plain strings and one data reference, and is built once and shared by all
 * contexts. A factory that creates an empty FormatGroupTextEventArgsDescription is registered with
 * it. There is no base type to chain to, so Register begins directly with EnsureMetadata.
 */
using System;
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class FormatGroupTextEventArgsDescriptionMetadata
    {
        static FormatGroupTextEventArgsDescriptionMetadata()
        {
        }
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // When the context already reports this map, marking is skipped.
            if (context.HasMetadata(_metadata)) {return;}
            context.MarkSeen(_metadata);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["GroupName"] = "String";
            metadata["GroupValueRef"] = "(w:GroupValue,p:GroupValue)DataRef";
            metadata["FormattedValue"] = "String";
            metadata["FormattedText"] = "String";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FormatGroupTextEventArgs",() => { return new FormatGroupTextEventArgsDescription(); });
            context.Register("FormatGroupTextEventArgs",_metadata);
        }
    }
}
