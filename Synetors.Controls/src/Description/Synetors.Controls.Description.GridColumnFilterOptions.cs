/*
 * Registers the "GridColumnFilterOptions" type with a TypeDescriptionContext. Register first
 * registers the options-section base type. It then builds a property-to-type-string dictionary
 * once per process, and finally ties the type name both to a constructor and to that dictionary.
 * The module class runs checkbox-list registration before any of this.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Accessibility;
using Synetors;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	public class GridColumnFilterOptionsDescriptionMetadata
	{
		#region Internal

		#region Private

		/// <summary>
		/// Built on the first EnsureMetadata call and reused for every later context; it holds the
		/// inherited entries plus those added in FillMetadata.
		/// </summary>
		private static Dictionary<string,string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string,string>();
				FillMetadata(_metadata);
			}
	
			// A context that already reports this dictionary returns here, so calling Register
			// again on the same context skips MarkSeen.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		#endregion // Private
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Base entries go in first, so any key assigned again below replaces the inherited
			// string instead of being replaced by it.
			GridColumnOptionsSectionBaseDescriptionMetadata.FillMetadata(metadata);
			
			metadata["ClearColumnFiltersCaption"] = "String";
			
			metadata["FilterListPlaceholderText"] = "String";
			
			// Density values are carried as strings, and the paired "@names" key lists the allowed
			// names separated by semicolons.
			metadata["FilterListDensity"] = "ExportedType:string:ControlDisplayDensity";
			metadata["FilterListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			
			metadata["ActualFilterListDensity"] = "ExportedType:string:ControlDisplayDensity";
			metadata["ActualFilterListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			
			metadata["TextFilterCaption"] = "String";
		}
		#endregion // Internal

		#region Public

		public static void Register(TypeDescriptionContext context)
		{
			// The base type is registered before this one, so its metadata and constructor are
			// already in the context when this type's entries arrive.
			GridColumnOptionsSectionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("GridColumnFilterOptions", () =>
				{
					return new GridColumnFilterOptionsDescription();
				});
			context.Register("GridColumnFilterOptions", _metadata);
		}
		#endregion // Public
	}
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class GridColumnFilterOptionsDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			// Checkbox-list registration runs before this type's metadata is registered.
			CheckboxListDescriptionModule.Register(context);
			GridColumnFilterOptionsDescriptionMetadata.Register(context);
		}
	}
}
