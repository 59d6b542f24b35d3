/*
 * Supplies metadata and a description factory for ShapeFilterRecordEventArgs, whose Record member
 * is an exported ShapefileRecord. When a context first sees this map, EnsureMetadata also
 * registers ShapefileRecord, so registering ShapeDataSource pulls in both types.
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
	public class ShapeFilterRecordEventArgsDescriptionMetadata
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
			ShapefileRecordDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Record refers to the ShapefileRecord type registered in EnsureMetadata, and the
			// description property holds a ShapefileRecordDescription.
			metadata["Record"] = "ExportedType:ShapefileRecord";
			metadata["ShouldInclude"] = "Boolean";
		}

		/// <summary>
		/// Registers types with the context.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// This registration still runs when Register is reached as a dependency of
			// ShapeDataSource.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ShapeFilterRecordEventArgs", delegate() { return new ShapeFilterRecordEventArgsDescription(); });
			context.Register("ShapeFilterRecordEventArgs", _metadata);
		}
	}	
}
