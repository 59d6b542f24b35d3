/*
 * Registers GridCustomFilterRequestedEventArgs with a TypeDescriptionContext in the same way as
 * the other metadata classes. A static dictionary is filled once, the context is checked with
 * HasMetadata and marked with MarkSeen, and the column, filter operand and filter expression types
 * are registered. Then the constructor and dictionary are registered under the type name.
 */
using System.Collections.Generic;
using System.Collections.Generic;

#pragma warning disable 0169
#pragma warning disable 0649
namespace Synetors.Controls.Description
{
	public class GridCustomFilterRequestedEventArgsDescriptionMetadata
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
				return;

			context.MarkSeen(_metadata);

			Synetors.Controls.Description.DataGridColumnDescriptionMetadata.Register(context);
			Synetors.Controls.Description.FilterOperandDescriptionMetadata.Register(context);
			Synetors.Controls.Description.FilterExpressionDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Column"] = "ExportedType:DataGridColumn";
			metadata["Filter"] = "ExportedType:FilterOperand";
			// ValueRef is the only data reference here, and its prefix list names Value in both
			// entries.
			metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
			metadata["Expression"] = "ExportedType:IFilterExpression";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The factory builds a new GridCustomFilterRequestedEventArgsDescription on each call.
			context.RegisterDescriptionConstructor("GridCustomFilterRequestedEventArgs", () => { return new Synetors.Controls.Description.GridCustomFilterRequestedEventArgsDescription(); });
			context.Register("GridCustomFilterRequestedEventArgs", _metadata);
		}
	}
}
