/*
 * Registers the "GridColumnHideOptions" type with a TypeDescriptionContext. It follows the same
 * pattern as the other simple sections: a description class that only reports its type name, and
 * metadata that only inherits the base section's entries. Register orders things as base type
 * first, then the cached dictionary, then the constructor, then the name-to-dictionary mapping.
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
	[DontHide]
	[DontObfuscate]
	public class GridColumnHideOptionsDescription : GridColumnOptionsSimpleSectionBaseDescription
	{
		#region Public

		/// <summary>
		/// Matches the string passed to RegisterDescriptionConstructor and Register in the metadata
		/// class.
		/// </summary>
		public override string Type { get { return "GridColumnHideOptions"; } }
		#endregion // Public
	}

	public class GridColumnHideOptionsDescriptionMetadata
	{
		#region Internal

		#region Private

		private static Dictionary<string,string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string,string>();
				FillMetadata(_metadata);
			}
	
			// Checked on every call, even after the dictionary exists, so each context is marked
			// only once.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		#endregion // Private
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// No keys are added here, so the hide section exposes only what the simple-section
			// base defines.
			GridColumnOptionsSimpleSectionBaseDescriptionMetadata.FillMetadata(metadata);
			
		}
		#endregion // Internal

		#region Public

		public static void Register(TypeDescriptionContext context)
		{
			GridColumnOptionsSimpleSectionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("GridColumnHideOptions", () =>
				{
					return new GridColumnHideOptionsDescription();
				});
			context.Register("GridColumnHideOptions", _metadata);
		}
		#endregion // Public
	}
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class GridColumnHideOptionsDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			GridColumnHideOptionsDescriptionMetadata.Register(context);
		}
	}
}
