/*
 * Registers the expansion indicator's description type. It uses a static table, built on first
 * use, that maps each property name to a type descriptor, together with a factory that creates
 * DataGridExpansionIndicatorDescription; both are keyed "DataGridExpansionIndicator".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
    public class DataGridExpansionIndicatorDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            // No dependent types follow, so this check guards only the MarkSeen call.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata){
            metadata["IsExpanded"] = "Boolean";
            metadata["IconColor"] = "Brush";
            metadata["IsAnimationEnabled"] = "Boolean";
            metadata["PixelScalingRatio"] = "Number:double";
            metadata["ActualPixelScalingRatio"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
		{
			// This creates _metadata on first use, so it must precede context.Register.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataGridExpansionIndicator", () =>
			{
				return new DataGridExpansionIndicatorDescription();
			});
			context.Register("DataGridExpansionIndicator", _metadata);
		}
    }
}
