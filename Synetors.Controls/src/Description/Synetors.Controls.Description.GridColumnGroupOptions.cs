/*
 * Registers the "GridColumnGroupOptions" type with a TypeDescriptionContext. The description class
 * adds nothing beyond its type name. The metadata class copies the simple-section base entries and
 * adds none of its own. Register registers the base type, builds the shared dictionary on first
 * use, and then ties the type name to a constructor and to that dictionary.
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
	public class GridColumnGroupOptionsDescription : GridColumnOptionsSimpleSectionBaseDescription
	{
		#region Public

		/// <summary>
		/// Returns the same name that Register below uses for both the constructor and the metadata
		/// dictionary.
		/// </summary>
		public override string Type { get { return "GridColumnGroupOptions"; } }
		#endregion // Public
	}

	public class GridColumnGroupOptionsDescriptionMetadata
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
	
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		#endregion // Private
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// With no entries of its own, the dictionary equals the base type's entries, filled
			// once and cached in _metadata.
			GridColumnOptionsSimpleSectionBaseDescriptionMetadata.FillMetadata(metadata);
			
		}
		#endregion // Internal

		#region Public

		public static void Register(TypeDescriptionContext context)
		{
			GridColumnOptionsSimpleSectionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("GridColumnGroupOptions", () =>
				{
					return new GridColumnGroupOptionsDescription();
				});
			context.Register("GridColumnGroupOptions", _metadata);
		}
		#endregion // Public
	}
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class GridColumnGroupOptionsDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			GridColumnGroupOptionsDescriptionMetadata.Register(context);
		}
	}
}
