/*
 * Defines the serializable description of a category-based time axis and registers it under
 * "OrdinalTimeXAxis". It adds a date member path, a labelling mode, label formats and DateTime
 * bounds. Setters store the value and call MarkDirty with the C# name. The metadata map extends
 * the category X axis entries. This module registers the category axis module before its own
 * metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Shared.Serialization;
using Synetors.DragDrop;

namespace Synetors.Controls.Description
{
	[DontHideAttribute]

	[DontObfuscateAttribute]
	public class OrdinalTimeXAxisDescription : CategoryXAxisDescription
	{

		public override string Type
		{
			get {

				return "OrdinalTimeXAxis";
			}
		}

		#region Properties


		private string _dateTimeMemberPath;
		[ClientName("dateTimeMemberPath")]
		public string DateTimeMemberPath
		{
			get
			{
				return _dateTimeMemberPath;
			}
			set
			{
				this._dateTimeMemberPath = value;
				this.MarkDirty("DateTimeMemberPath");
			}
		}



		/// <summary>
		/// Any string is accepted here. FillMetadata names Auto, Normal and Compressed for it.
		/// </summary>
		private string _labellingMode;
		[ClientName("labellingMode")]
		public string LabellingMode
		{
			get
			{
				return _labellingMode;
			}
			set
			{
				this._labellingMode = value;
				this.MarkDirty("LabellingMode");
			}
		}



		/// <summary>
		/// The array reference is stored as given. Later edits to its elements bypass MarkDirty.
		/// </summary>
		private TimeAxisLabelFormatDescription[] _labelFormats;
		[ClientName("labelFormats")]
		public TimeAxisLabelFormatDescription[] LabelFormats
		{
			get
			{
				return _labelFormats;
			}
			set
			{
				this._labelFormats = value;
				this.MarkDirty("LabelFormats");
			}
		}



		/// <summary>
		/// Unset, both bounds are default(DateTime), which is DateTime.MinValue. Nothing checks
		/// that MinimumValue is not after MaximumValue.
		/// </summary>
		private DateTime _minimumValue;
		[ClientName("minimumValue")]
		public DateTime MinimumValue
		{
			get
			{
				return _minimumValue;
			}
			set
			{
				this._minimumValue = value;
				this.MarkDirty("MinimumValue");
			}
		}



		private DateTime _maximumValue;
		[ClientName("maximumValue")]
		public DateTime MaximumValue
		{
			get
			{
				return _maximumValue;
			}
			set
			{
				this._maximumValue = value;
				this.MarkDirty("MaximumValue");
			}
		}

		#endregion Properties

	};

}

namespace Synetors.Controls.Description
{
    public class OrdinalTimeXAxisDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Fills the map lazily while null. It then marks it seen for this context, unless
		/// HasMetadata says it already is.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata) == true)
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Category axis entries are written first. The Date-typed bounds and the other entries are
		/// then added on top.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			CategoryXAxisDescriptionMetadata.FillMetadata(metadata);
			metadata["DateTimeMemberPath"] = "String";
			metadata["LabellingMode"] = "ExportedType:string:TimeAxisLabellingMode";
			metadata["LabellingMode@names"] = "Auto;Normal;Compressed";
			metadata["LabelFormats"] = "Collection:TimeAxisLabelFormat:TimeAxisLabelFormatCollection:TimeAxisLabelFormat";
			metadata["MinimumValue"] = "Date";
			metadata["MaximumValue"] = "Date";
        }

		/// <summary>
		/// Registers the category axis metadata first, then ensures the map, then stores the
		/// factory and map under the Type key.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			CategoryXAxisDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OrdinalTimeXAxis", () => new OrdinalTimeXAxisDescription());
			context.Register("OrdinalTimeXAxis", _metadata);
		}
	}
}

namespace Synetors.Controls.Description
{
    using System;
    using Synetors.Controls;

	[DontObfuscateAttribute]
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	public class OrdinalTimeXAxisDescriptionModule
	{

        /// <summary>
        /// The category axis module registers first. The metadata Register below then also
        /// registers the category axis metadata itself.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
			CategoryXAxisDescriptionModule.Register(context);
			OrdinalTimeXAxisDescriptionMetadata.Register(context);

        }
    }
}
