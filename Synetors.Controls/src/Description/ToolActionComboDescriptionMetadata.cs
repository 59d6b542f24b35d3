/*
 * Builds the ToolActionCombo table from the ToolActionDescription entries plus four binding
 * entries, and registers it with a constructor for ToolActionComboDescription. EnsureMetadata
 * creates the static table on its first call and afterwards only marks it seen on contexts that
 * lack it. Register must call EnsureMetadata before handing _metadata to context.Register.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class ToolActionComboDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			ToolActionDescriptionMetadata.FillMetadata(metadata);
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
			metadata["DisplayMemberPath"] = "String";
			metadata["ValueMemberPath"] = "String";
			// A colon-separated descriptor for the object[] SelectedValues. Keep it in step with
			// that property's type.
			metadata["SelectedValues"] = "Collection:object:LayoutSelectedItemsCollection:Object";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionCombo",
				() => { return new ToolActionComboDescription(); });
			context.Register("ToolActionCombo", _metadata);
		}
        public ToolActionComboDescriptionMetadata() {}
    }    
}
