/*
 * Builds the descriptor table for summary results and registers it with a factory for
 * DataGridSummaryResultDescription under "DataGridSummaryResult". As in the other metadata
 * classes, the table is created once and cached statically. EnsureMetadata marks it as seen per
 * context, and this type has no dependent registrations. Register adds the constructor and the
 * table on every call.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class DataGridSummaryResultDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Returning here only skips MarkSeen; Register still proceeds.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Corresponds to the static __marshalByValue field on the description class.
            metadata["__marshalByValue"] = "Boolean";
            metadata["GroupKeyRef"] = "(w:GroupKey,p:GroupKey)DataRef:object";
            metadata["PropertyName"] = "String";
            metadata["Operand"] = "ExportedType:string:DataSourceSummaryOperand";
            // Semicolon-separated names for the Operand entry above.
            metadata["Operand@names"] = "Min;Max;Sum;Average;Count;Custom";
            // Matches the object-typed Value property.
            metadata["Value"] = "Unknown";
            metadata["SummaryIndex"] = "Number:int";
            metadata["ShouldDisplay"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DataGridSummaryResult", () => new DataGridSummaryResultDescription());
            context.Register("DataGridSummaryResult", _metadata);
            
			}
	}
}
