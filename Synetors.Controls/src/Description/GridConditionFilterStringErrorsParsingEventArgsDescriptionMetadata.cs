/*
 * On first use, builds a static dictionary that maps both string properties of the errors-parsing
 * event args to type descriptors, then registers it with a TypeDescriptionContext together with a
 * factory for empty description objects; Register is the entry point and calls EnsureMetadata
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;

#pragma warning disable 0169
#pragma warning disable 0649
namespace Synetors.Controls.Description
{
	public class GridConditionFilterStringErrorsParsingEventArgsDescriptionMetadata
	{
		/// <summary>
		/// Static, so every context shares it; it stays null until the first EnsureMetadata call
		/// fills it.
		/// </summary>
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
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["PropertyName"] = "String";
			metadata["Errors"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The factory returns a new description on each call, never a shared instance.
			context.RegisterDescriptionConstructor("GridConditionFilterStringErrorsParsingEventArgs", () => { return new Synetors.Controls.Description.GridConditionFilterStringErrorsParsingEventArgsDescription(); });
			context.Register("GridConditionFilterStringErrorsParsingEventArgs", _metadata);
		}
	}
}
