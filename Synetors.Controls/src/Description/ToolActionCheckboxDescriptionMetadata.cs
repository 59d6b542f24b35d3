using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	using Synetors;

	
	/// <summary>
	/// Describes the configuration, events and supported members of a <ToolActionCheckboxDescription> object.
	/// </summary>
	public class ToolActionCheckboxDescriptionMetadata
	{
        #region Static Properties

		/// <summary>
		/// Shared once filled; the same instance is registered with every context.
		/// </summary>
		private static Dictionary<string, string> _metadata;
        
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Repeat calls for the same context return without further work.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			
			context.MarkSeen(_metadata);
		}

		static internal void FillMetadata(Dictionary<string, string> metadata)
		{
            // Checkbox members are added on top of ToolActionDescription's members.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
		    metadata["IsChecked"] = "Boolean";
		    metadata["ShorthandTitle"] = "String";
		    // Each color has a set value and an Actual value. All are plain strings, not Brush.
		    metadata["UncheckedBackgroundColor"] = "String";
		    metadata["ActualUncheckedBackgroundColor"] = "String";
		    metadata["CheckedBackgroundColor"] = "String";
		    metadata["ActualCheckedBackgroundColor"] = "String";
		    metadata["UncheckedBorderColor"] = "String";
		    metadata["ActualUncheckedBorderColor"] = "String";
		    metadata["CheckedBorderColor"] = "String";
		    metadata["ActualCheckedBorderColor"] = "String";
		}

        #endregion

		/// <summary>
		/// Registers a specified <see cref="TypeDescriptionContext"/> object with information regarding the supported members of the <see cref="ToolActionCheckboxDescription"/> type.
		/// </summary>
		/// <param name="context">The specified context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// setup any base-class level metadata
			ToolActionDescriptionMetadata.Register(context);
		
			// make sure the type-level metadata is setup
			EnsureMetadata(context);

			// introduce the type-specific description constructor.
			context.RegisterDescriptionConstructor("ToolActionCheckbox", ()=> new ToolActionCheckboxDescription());
			
			// register the type itself along with all of its supported members
			context.Register("ToolActionCheckbox", _metadata);

		}
	}
}
