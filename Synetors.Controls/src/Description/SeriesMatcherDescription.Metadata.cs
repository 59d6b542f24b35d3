/*
 * Supplies SeriesMatcher's serialization metadata and description factory to a
 * TypeDescriptionContext. EnsureMetadata builds the static map lazily, and every context reuses
 * it. Register then records the constructor delegate and the map under the name SeriesMatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace Synetors.Controls.Description
{
	/// <summary>
	/// Defines member and type metadata for description serialization.
	/// </summary>
	public class SeriesMatcherDescriptionMetadata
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
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// This entry mirrors the static __marshalByValue flag of the same name on
			// SeriesMatcherDescription.
			metadata["__marshalByValue"] = "Boolean";
			metadata["Name"] = "String";
			metadata["Title"] = "String";
			// Index is declared as Number:int so that it matches the int property it describes.
			metadata["Index"] = "Number:int";
			metadata["MemberPathType"] = "String";
			metadata["MemberPath"] = "String";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("SeriesMatcher", delegate() { return new SeriesMatcherDescription(); });
			context.Register("SeriesMatcher", _metadata);
		}
	}	
}
