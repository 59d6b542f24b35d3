/*
 * Describes a point series as a HorizontalAnchoredCategorySeriesDescription that adds only its
 * type name. Its metadata is the base table, copied unchanged through FillMetadata. Register sets
 * up the base first, then this table and a factory under PointSeries, and the module just forwards
 * to the metadata class.
 */
using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Shared;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{

    [System.Runtime.CompilerServices.DontHideAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class PointSeriesDescription : HorizontalAnchoredCategorySeriesDescription
	{

		#region Type

		public override string Type { get { return "PointSeries"; } }
		#endregion // Type

	}

	public class PointSeriesDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) { return; }
			context.MarkSeen(_metadata);

			

		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{

			HorizontalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
		}
		/// <summary>
		/// The factory key and the table name match the Type property, so a description built from
		/// the factory reports the name it was registered under.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PointSeries", delegate() { return new PointSeriesDescription(); });
			context.Register("PointSeries", _metadata);
		}
	}

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public  class PointSeriesDescriptionModule
	{

		public static  void Register(TypeDescriptionContext context)
		{
			PointSeriesDescriptionMetadata.Register(context);
		}
	}

}
