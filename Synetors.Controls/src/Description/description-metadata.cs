/*
 * Holds the serializable descriptions of a chain of data annotation layers (Shape, then Range,
 * then Point, then the concrete Rect), plus a metadata class for each layer that tells a
 * TypeDescriptionContext each layer's property names and their type strings. Every description
 * property is a plain backing field whose setter hands its own property name to MarkDirty.
 * Registration runs from the most derived layer down the chain to the base and then back up. Each
 * layer passes the base first, then builds its static dictionary once, then registers it under the
 * same name its Type getter returns. Warning CS1591 (missing XML doc comment on public members) is
 * switched off here and restored at the end.
 */
#pragma warning disable 1591

namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;

	#region DataAnnotationPointLayerDescription

    /// <summary>
    /// Abstract layer that adds data-bound start, end and center value and label member paths,
    /// label display modes and badge member paths, each in an X and a Y variant, on top of the
    /// range layer's label brushes. None of its own members hold anything but strings.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    [System.Runtime.CompilerServices.DontHideAttribute()]
	public abstract class DataAnnotationPointLayerDescription : DataAnnotationRangeLayerDescription
	{
		/// <summary>
		/// Returns the same key that DataAnnotationPointLayerDescriptionMetadata.Register uses with
		/// context.Register, so the two strings have to stay identical.
		/// </summary>
		public override string Type
		{
			get
			{
				return "DataAnnotationPointLayer";
			}
		}

		public DataAnnotationPointLayerDescription()
		{
		}

		/// <summary>
		/// Holds null until set, because no property in this class is given a starting value by the
		/// empty constructor.
		/// </summary>
		private string _startValueXMemberPath;
		/// <summary>
		/// ClientName carries the camel-cased form of the property name, while MarkDirty gets the
		/// Pascal-cased form.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("startValueXMemberPath")]
		public string StartValueXMemberPath
		{
			get
			{
				return this._startValueXMemberPath;
			}
			set
			{
				// The field is assigned before MarkDirty runs, so anything MarkDirty does already
				// sees the new value. No equality check is made, so setting the same value again
				// still calls MarkDirty.
				this._startValueXMemberPath = value;
				this.MarkDirty("StartValueXMemberPath");
			}
		}

		private string _startValueYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("startValueYMemberPath")]
		public string StartValueYMemberPath
		{
			get
			{
				return this._startValueYMemberPath;
			}
			set
			{
				this._startValueYMemberPath = value;
				this.MarkDirty("StartValueYMemberPath");
			}
		}

		private string _startLabelXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("startLabelXMemberPath")]
		public string StartLabelXMemberPath
		{
			get
			{
				return this._startLabelXMemberPath;
			}
			set
			{
				this._startLabelXMemberPath = value;
				this.MarkDirty("StartLabelXMemberPath");
			}
		}

		private string _startLabelYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("startLabelYMemberPath")]
		public string StartLabelYMemberPath
		{
			get
			{
				return this._startLabelYMemberPath;
			}
			set
			{
				this._startLabelYMemberPath = value;
				this.MarkDirty("StartLabelYMemberPath");
			}
		}

		/// <summary>
		/// A C# string here, but the metadata records it as the exported DataAnnotationDisplayMode
		/// type and lists its allowed names under the "StartLabelXDisplayMode@names" key.
		/// </summary>
		private string _startLabelXDisplayMode;
		[System.Runtime.CompilerServices.ClientNameAttribute("startLabelXDisplayMode")]
		public string StartLabelXDisplayMode
		{
			get
			{
				return this._startLabelXDisplayMode;
			}
			set
			{
				this._startLabelXDisplayMode = value;
				this.MarkDirty("StartLabelXDisplayMode");
			}
		}

		private string _startLabelYDisplayMode;
		[System.Runtime.CompilerServices.ClientNameAttribute("startLabelYDisplayMode")]
		public string StartLabelYDisplayMode
		{
			get
			{
				return this._startLabelYDisplayMode;
			}
			set
			{
				this._startLabelYDisplayMode = value;
				this.MarkDirty("StartLabelYDisplayMode");
			}
		}

		/// <summary>
		/// The end group mirrors the start group one for one: value paths, label paths and display
		/// modes, each for X and Y.
		/// </summary>
		private string _endValueXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("endValueXMemberPath")]
		public string EndValueXMemberPath
		{
			get
			{
				return this._endValueXMemberPath;
			}
			set
			{
				this._endValueXMemberPath = value;
				this.MarkDirty("EndValueXMemberPath");
			}
		}

		private string _endValueYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("endValueYMemberPath")]
		public string EndValueYMemberPath
		{
			get
			{
				return this._endValueYMemberPath;
			}
			set
			{
				this._endValueYMemberPath = value;
				this.MarkDirty("EndValueYMemberPath");
			}
		}

		private string _endLabelXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("endLabelXMemberPath")]
		public string EndLabelXMemberPath
		{
			get
			{
				return this._endLabelXMemberPath;
			}
			set
			{
				this._endLabelXMemberPath = value;
				this.MarkDirty("EndLabelXMemberPath");
			}
		}

		private string _endLabelYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("endLabelYMemberPath")]
		public string EndLabelYMemberPath
		{
			get
			{
				return this._endLabelYMemberPath;
			}
			set
			{
				this._endLabelYMemberPath = value;
				this.MarkDirty("EndLabelYMemberPath");
			}
		}

		private string _endLabelXDisplayMode;
		[System.Runtime.CompilerServices.ClientNameAttribute("endLabelXDisplayMode")]
		public string EndLabelXDisplayMode
		{
			get
			{
				return this._endLabelXDisplayMode;
			}
			set
			{
				this._endLabelXDisplayMode = value;
				this.MarkDirty("EndLabelXDisplayMode");
			}
		}

		private string _endLabelYDisplayMode;
		[System.Runtime.CompilerServices.ClientNameAttribute("endLabelYDisplayMode")]
		public string EndLabelYDisplayMode
		{
			get
			{
				return this._endLabelYDisplayMode;
			}
			set
			{
				this._endLabelYDisplayMode = value;
				this.MarkDirty("EndLabelYDisplayMode");
			}
		}

		/// <summary>
		/// The center group has label paths and display modes but no value paths, unlike the start
		/// and end groups.
		/// </summary>
		private string _centerLabelXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("centerLabelXMemberPath")]
		public string CenterLabelXMemberPath
		{
			get
			{
				return this._centerLabelXMemberPath;
			}
			set
			{
				this._centerLabelXMemberPath = value;
				this.MarkDirty("CenterLabelXMemberPath");
			}
		}

		private string _centerLabelYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("centerLabelYMemberPath")]
		public string CenterLabelYMemberPath
		{
			get
			{
				return this._centerLabelYMemberPath;
			}
			set
			{
				this._centerLabelYMemberPath = value;
				this.MarkDirty("CenterLabelYMemberPath");
			}
		}

		private string _centerLabelXDisplayMode;
		[System.Runtime.CompilerServices.ClientNameAttribute("centerLabelXDisplayMode")]
		public string CenterLabelXDisplayMode
		{
			get
			{
				return this._centerLabelXDisplayMode;
			}
			set
			{
				this._centerLabelXDisplayMode = value;
				this.MarkDirty("CenterLabelXDisplayMode");
			}
		}

		private string _centerLabelYDisplayMode;
		[System.Runtime.CompilerServices.ClientNameAttribute("centerLabelYDisplayMode")]
		public string CenterLabelYDisplayMode
		{
			get
			{
				return this._centerLabelYDisplayMode;
			}
			set
			{
				this._centerLabelYDisplayMode = value;
				this.MarkDirty("CenterLabelYDisplayMode");
			}
		}

		/// <summary>
		/// The four badge pairs (enabled, background, outline, image) are member paths, so each
		/// names a field of the bound data item and does not hold a direct value.
		/// </summary>
		private string _annotationBadgeEnabledXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeEnabledXMemberPath")]
		public string AnnotationBadgeEnabledXMemberPath
		{
			get
			{
				return this._annotationBadgeEnabledXMemberPath;
			}
			set
			{
				this._annotationBadgeEnabledXMemberPath = value;
				this.MarkDirty("AnnotationBadgeEnabledXMemberPath");
			}
		}

		private string _annotationBadgeEnabledYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeEnabledYMemberPath")]
		public string AnnotationBadgeEnabledYMemberPath
		{
			get
			{
				return this._annotationBadgeEnabledYMemberPath;
			}
			set
			{
				this._annotationBadgeEnabledYMemberPath = value;
				this.MarkDirty("AnnotationBadgeEnabledYMemberPath");
			}
		}

		private string _annotationBadgeBackgroundXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeBackgroundXMemberPath")]
		public string AnnotationBadgeBackgroundXMemberPath
		{
			get
			{
				return this._annotationBadgeBackgroundXMemberPath;
			}
			set
			{
				this._annotationBadgeBackgroundXMemberPath = value;
				this.MarkDirty("AnnotationBadgeBackgroundXMemberPath");
			}
		}

		private string _annotationBadgeBackgroundYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeBackgroundYMemberPath")]
		public string AnnotationBadgeBackgroundYMemberPath
		{
			get
			{
				return this._annotationBadgeBackgroundYMemberPath;
			}
			set
			{
				this._annotationBadgeBackgroundYMemberPath = value;
				this.MarkDirty("AnnotationBadgeBackgroundYMemberPath");
			}
		}

		private string _annotationBadgeOutlineXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeOutlineXMemberPath")]
		public string AnnotationBadgeOutlineXMemberPath
		{
			get
			{
				return this._annotationBadgeOutlineXMemberPath;
			}
			set
			{
				this._annotationBadgeOutlineXMemberPath = value;
				this.MarkDirty("AnnotationBadgeOutlineXMemberPath");
			}
		}

		private string _annotationBadgeOutlineYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeOutlineYMemberPath")]
		public string AnnotationBadgeOutlineYMemberPath
		{
			get
			{
				return this._annotationBadgeOutlineYMemberPath;
			}
			set
			{
				this._annotationBadgeOutlineYMemberPath = value;
				this.MarkDirty("AnnotationBadgeOutlineYMemberPath");
			}
		}

		private string _annotationBadgeImageXMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeImageXMemberPath")]
		public string AnnotationBadgeImageXMemberPath
		{
			get
			{
				return this._annotationBadgeImageXMemberPath;
			}
			set
			{
				this._annotationBadgeImageXMemberPath = value;
				this.MarkDirty("AnnotationBadgeImageXMemberPath");
			}
		}

		private string _annotationBadgeImageYMemberPath;
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationBadgeImageYMemberPath")]
		public string AnnotationBadgeImageYMemberPath
		{
			get
			{
				return this._annotationBadgeImageYMemberPath;
			}
			set
			{
				this._annotationBadgeImageYMemberPath = value;
				// Last setter of this class; its name matches the final key that FillMetadata
				// below writes.
				this.MarkDirty("AnnotationBadgeImageYMemberPath");
			}
		}
	}

	/// <summary>
	/// Supplies the property-name-to-type table for the point layer and registers it under
	/// "DataAnnotationPointLayer". No description constructor is registered here, since
	/// DataAnnotationPointLayerDescription is abstract.
	/// </summary>
	public class DataAnnotationPointLayerDescriptionMetadata
	{
		/// <summary>
		/// Static and so shared by every TypeDescriptionContext; it stays null until the first
		/// EnsureMetadata call fills it, and is never rebuilt after that.
		/// </summary>
		static Dictionary<string, string> _metadata;

		/// <summary>
		/// Builds the shared table on first use and then marks it as seen on the given context,
		/// unless that context already reports having it.
		/// </summary>
		static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Only the first call in the process takes this branch; later calls reuse the same
			// dictionary instance for every context.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				// FillMetadata writes into the dictionary it is given, so this table receives its
				// own copy of the inherited range and shape entries rather than a reference to the
				// base class's static table.
				FillMetadata(_metadata);
			}

			// HasMetadata is asked about this exact shared dictionary instance, so a context that
			// has already been through this class skips MarkSeen.
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Fills the table base-first: the range layer's entries are written first, then this
		/// layer's 30 keys. The indexer overwrites rather than throws, so a key that repeated an
		/// inherited one would silently take this layer's value.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Must stay before the lines below so this layer's entries are written last and win on
			// any clash.
			Synetors.Controls.Description.DataAnnotationRangeLayerDescriptionMetadata.FillMetadata(metadata);
			// Each key is a property name exactly as the setters pass it to MarkDirty, and each
			// value is a type string, here "String" for a member path.
			metadata["StartValueXMemberPath"] = "String";
			metadata["StartValueYMemberPath"] = "String";
			metadata["StartLabelXMemberPath"] = "String";
			metadata["StartLabelYMemberPath"] = "String";
			// The type string has three colon-separated parts; the property is kept as a C# string
			// while the last part names the display mode type.
			metadata["StartLabelXDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
			// Keys ending in "@names" are companions to the property of the same name and hold its
			// allowed values as a semicolon-separated list. This one lists seven, from Auto to
			// Hidden, and the same list is repeated for all six display mode properties.
			metadata["StartLabelXDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
			metadata["StartLabelYDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
			metadata["StartLabelYDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
			metadata["EndValueXMemberPath"] = "String";
			metadata["EndValueYMemberPath"] = "String";
			metadata["EndLabelXMemberPath"] = "String";
			metadata["EndLabelYMemberPath"] = "String";
			metadata["EndLabelXDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
			metadata["EndLabelXDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
			metadata["EndLabelYDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
			metadata["EndLabelYDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
			metadata["CenterLabelXMemberPath"] = "String";
			metadata["CenterLabelYMemberPath"] = "String";
			metadata["CenterLabelXDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
			metadata["CenterLabelXDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
			metadata["CenterLabelYDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
			metadata["CenterLabelYDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
			// The eight badge keys close the table; with the 22 entries above, this layer adds 30
			// keys in total.
			metadata["AnnotationBadgeEnabledXMemberPath"] = "String";
			metadata["AnnotationBadgeEnabledYMemberPath"] = "String";
			metadata["AnnotationBadgeBackgroundXMemberPath"] = "String";
			metadata["AnnotationBadgeBackgroundYMemberPath"] = "String";
			metadata["AnnotationBadgeOutlineXMemberPath"] = "String";
			metadata["AnnotationBadgeOutlineYMemberPath"] = "String";
			metadata["AnnotationBadgeImageXMemberPath"] = "String";
			metadata["AnnotationBadgeImageYMemberPath"] = "String";
		}

		/// <summary>
		/// Registers the whole chain for the point layer: the range layer (and through it the shape
		/// layer) first, then this table.
		/// </summary>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Runs the base registration before this layer's, so base layer names are registered
			// with the context before the derived name that depends on them.
			Synetors.Controls.Description.DataAnnotationRangeLayerDescriptionMetadata.Register(context);
			// Must come before the next line, because _metadata is still null until EnsureMetadata
			// has filled it on the first call.
			EnsureMetadata(context);
			// Uses the same key the point description's Type getter returns.
			context.Register("DataAnnotationPointLayer", _metadata);
		}
	}
	#endregion

	#region DataAnnotationRangeLayerDescription

    /// <summary>
    /// Abstract layer that adds text color, background and border color for the start, end and
    /// center labels on top of the shape layer.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    [System.Runtime.CompilerServices.DontHideAttribute()]
	public abstract class DataAnnotationRangeLayerDescription : DataAnnotationShapeLayerDescription
	{
		/// <summary>
		/// Matches the key used by DataAnnotationRangeLayerDescriptionMetadata.Register; the point
		/// and rect layers override it again.
		/// </summary>
		public override string Type
		{
			get
			{
				return "DataAnnotationRangeLayer";
			}
		}

		public DataAnnotationRangeLayerDescription()
		{
		}

		/// <summary>
		/// Stored as a string here, while the metadata records all nine label colors in this class
		/// as "Brush".
		/// </summary>
		private string _startLabelTextColor;
		[System.Runtime.CompilerServices.ClientNameAttribute("startLabelTextColor")]
		public string StartLabelTextColor
		{
			get
			{
				return this._startLabelTextColor;
			}
			set
			{
				this._startLabelTextColor = value;
				this.MarkDirty("StartLabelTextColor");
			}
		}

		private string _startLabelBackground;
		[System.Runtime.CompilerServices.ClientNameAttribute("startLabelBackground")]
		public string StartLabelBackground
		{
			get
			{
				return this._startLabelBackground;
			}
			set
			{
				this._startLabelBackground = value;
				this.MarkDirty("StartLabelBackground");
			}
		}

		private string _startLabelBorderColor;
		[System.Runtime.CompilerServices.ClientNameAttribute("startLabelBorderColor")]
		public string StartLabelBorderColor
		{
			get
			{
				return this._startLabelBorderColor;
			}
			set
			{
				this._startLabelBorderColor = value;
				this.MarkDirty("StartLabelBorderColor");
			}
		}

		private string _endLabelTextColor;
		[System.Runtime.CompilerServices.ClientNameAttribute("endLabelTextColor")]
		public string EndLabelTextColor
		{
			get
			{
				return this._endLabelTextColor;
			}
			set
			{
				this._endLabelTextColor = value;
				this.MarkDirty("EndLabelTextColor");
			}
		}

		private string _endLabelBackground;
		[System.Runtime.CompilerServices.ClientNameAttribute("endLabelBackground")]
		public string EndLabelBackground
		{
			get
			{
				return this._endLabelBackground;
			}
			set
			{
				this._endLabelBackground = value;
				this.MarkDirty("EndLabelBackground");
			}
		}

		private string _endLabelBorderColor;
		[System.Runtime.CompilerServices.ClientNameAttribute("endLabelBorderColor")]
		public string EndLabelBorderColor
		{
			get
			{
				return this._endLabelBorderColor;
			}
			set
			{
				this._endLabelBorderColor = value;
				this.MarkDirty("EndLabelBorderColor");
			}
		}

		/// <summary>
		/// The center label colors sit here, while the center label paths and display modes belong
		/// to the point layer.
		/// </summary>
		private string _centerLabelTextColor;
		[System.Runtime.CompilerServices.ClientNameAttribute("centerLabelTextColor")]
		public string CenterLabelTextColor
		{
			get
			{
				return this._centerLabelTextColor;
			}
			set
			{
				this._centerLabelTextColor = value;
				this.MarkDirty("CenterLabelTextColor");
			}
		}

		private string _centerLabelBackground;
		[System.Runtime.CompilerServices.ClientNameAttribute("centerLabelBackground")]
		public string CenterLabelBackground
		{
			get
			{
				return this._centerLabelBackground;
			}
			set
			{
				this._centerLabelBackground = value;
				this.MarkDirty("CenterLabelBackground");
			}
		}

		private string _centerLabelBorderColor;
		[System.Runtime.CompilerServices.ClientNameAttribute("centerLabelBorderColor")]
		public string CenterLabelBorderColor
		{
			get
			{
				return this._centerLabelBorderColor;
			}
			set
			{
				this._centerLabelBorderColor = value;
				this.MarkDirty("CenterLabelBorderColor");
			}
		}
	}

	/// <summary>
	/// Same pattern as the point layer's metadata class, one step lower in the chain, with its own
	/// static table registered under "DataAnnotationRangeLayer".
	/// </summary>
	public class DataAnnotationRangeLayerDescriptionMetadata
	{
		/// <summary>
		/// A separate static table from the point layer's, so the Range entries end up both here
		/// and, copied, in each derived table.
		/// </summary>
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Writes the shape layer's entries first and then nine "Brush" entries, one per label
		/// color property.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Called before this layer's keys so that, as in the other layers, derived entries are
			// written last.
			Synetors.Controls.Description.DataAnnotationShapeLayerDescriptionMetadata.FillMetadata(metadata);
			// "Brush" describes how the value is typed in the metadata; the description property
			// itself stays a string.
			metadata["StartLabelTextColor"] = "Brush";
			metadata["StartLabelBackground"] = "Brush";
			metadata["StartLabelBorderColor"] = "Brush";
			metadata["EndLabelTextColor"] = "Brush";
			metadata["EndLabelBackground"] = "Brush";
			metadata["EndLabelBorderColor"] = "Brush";
			metadata["CenterLabelTextColor"] = "Brush";
			metadata["CenterLabelBackground"] = "Brush";
			metadata["CenterLabelBorderColor"] = "Brush";
		}

		/// <summary>
		/// Registers the shape layer first, then fills and registers this layer's table under its
		/// own name.
		/// </summary>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Keeps the base-first registration order that the point and rect layers rely on when
			// they call in here.
			Synetors.Controls.Description.DataAnnotationShapeLayerDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("DataAnnotationRangeLayer", _metadata);
		}
	}
	#endregion

	#region DataAnnotationRectLayerDescription

    /// <summary>
    /// Concrete leaf of the chain: it inherits all point, range and shape properties, adds none of
    /// its own and only overrides Type.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    [System.Runtime.CompilerServices.DontHideAttribute()]
	public class DataAnnotationRectLayerDescription : DataAnnotationPointLayerDescription
	{
		/// <summary>
		/// Matches both keys passed in DataAnnotationRectLayerDescriptionMetadata.Register, the one
		/// for the constructor and the one for the metadata.
		/// </summary>
		public override string Type
		{
			get
			{
				return "DataAnnotationRectLayer";
			}
		}
	}

	/// <summary>
	/// Metadata for the one non-abstract layer in this chain, the only class here that also
	/// registers a way to create a description.
	/// </summary>
	public class DataAnnotationRectLayerDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Adds nothing of its own, so the rect table holds the shape entries plus the 9 range and
		/// 30 point keys; there are fewer only if a key repeats one from the shape table.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Copies the whole point, range and shape chain into this class's own static table.
			Synetors.Controls.Description.DataAnnotationPointLayerDescriptionMetadata.FillMetadata(metadata);
		}

		/// <summary>
		/// Order per call: point chain registration, then building and marking this table, then the
		/// constructor, then the metadata.
		/// </summary>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Registers every layer below the rect layer, base first, before anything for the rect
			// layer itself.
			Synetors.Controls.Description.DataAnnotationPointLayerDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			// Lets the context build a DataAnnotationRectLayerDescription from the
			// "DataAnnotationRectLayer" name; the three abstract layers above register no
			// constructor.
			context.RegisterDescriptionConstructor(
				"DataAnnotationRectLayer",
				delegate
				{
					// Each call of the delegate returns a fresh instance whose properties are all
					// null, false or 0 until set.
					return new DataAnnotationRectLayerDescription();
				});
			// The metadata goes in after the constructor, under the same name.
			context.Register("DataAnnotationRectLayer", _metadata);
		}
	}

    /// <summary>
    /// Public entry point for the rect layer; it registers the full chain down to the shape layer
    /// with one call.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public class DataAnnotationRectLayerDescriptionModule
	{
		/// <summary>
		/// Delegates all the work to DataAnnotationRectLayerDescriptionMetadata.Register.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			DataAnnotationRectLayerDescriptionMetadata.Register(context);
		}
	}
	#endregion

	#region DataAnnotationShapeLayerDescription

    /// <summary>
    /// Abstract base of this chain that holds the annotation shape visibility, world coordinate
    /// mode, overlay text content, layout, colors and font, and three styling references. Unlike
    /// the classes above, it declares all its backing fields together at the top.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    [System.Runtime.CompilerServices.DontHideAttribute()]
	public abstract class DataAnnotationShapeLayerDescription : DataAnnotationAxisLayerDescription
	{
		/// <summary>
		/// The bool and double fields start as false and 0, and the string fields start as null,
		/// since the constructor sets nothing.
		/// </summary>
		private bool _annotationShapeVisible;
		private bool _itemsUseWorldCoordinates;
		private string _overlayTextLocation;
		private double _overlayTextHorizontalMargin;
		private double _overlayTextVerticalMargin;
		private double _overlayTextHorizontalPadding;
		private double _overlayTextVerticalPadding;
		private double _overlayTextAngle;
		private string _overlayTextColor;
		private string _overlayTextBackground;
		private string _overlayTextBorderColor;
		private double _overlayTextBorderRadius;
		private double _overlayTextBorderThickness;
		private bool _overlayTextVisible;
		private string _overlayTextMemberPath;
		private string _overlayText;
		private double _overlayTextColorShift;
		private string _overlayTextColorMode;
		private bool _overlayTextColorMatchLayer;
		private double _overlayTextBackgroundShift;
		private string _overlayTextBackgroundMode;
		private bool _overlayTextBackgroundMatchLayer;
		private double _overlayTextBorderShift;
		private string _overlayTextBorderMode;
		private bool _overlayTextBorderMatchLayer;
		private string _overlayTextFontFamily;
		private double _overlayTextFontSize;
		private string _overlayTextFontStyle;
		private string _overlayTextFontWeight;
		/// <summary>
		/// Has no overlay text prefix, unlike the fields around it.
		/// </summary>
		private bool _isTargetingHorizontalAxis;
		/// <summary>
		/// The three styling fields lack the "Ref" suffix of the properties that expose them, so
		/// searching by property name will not find these fields.
		/// </summary>
		private string _stylingOverlayText;
		private string _stylingShapeAnnotation;
		private string _stylingAxisAnnotation;

		/// <summary>
		/// Matches the name under which DataAnnotationShapeLayerDescriptionMetadata registers the
		/// shape layer's metadata.
		/// </summary>
		public override string Type
		{
			get
			{
				return "DataAnnotationShapeLayer";
			}
		}

		public DataAnnotationShapeLayerDescription()
		{
		}

		/// <summary>
		/// A bool setter also calls MarkDirty on every assignment, so setting false on a fresh
		/// instance is still recorded even though the value is unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("annotationShapeVisible")]
		public bool AnnotationShapeVisible
		{
			get
			{
				return this._annotationShapeVisible;
			}
			set
			{
				this._annotationShapeVisible = value;
				this.MarkDirty("AnnotationShapeVisible");
			}
		}

		/// <summary>
		/// Kept as a bool flag, which the setter records the same way as the other properties.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("itemsUseWorldCoordinates")]
		public bool ItemsUseWorldCoordinates
		{
			get
			{
				return this._itemsUseWorldCoordinates;
			}
			set
			{
				this._itemsUseWorldCoordinates = value;
				this.MarkDirty("ItemsUseWorldCoordinates");
			}
		}

		/// <summary>
		/// A free string with no metadata in this file to restrict it, unlike the display modes of
		/// the point layer.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextLocation")]
		public string OverlayTextLocation
		{
			get
			{
				return this._overlayTextLocation;
			}
			set
			{
				this._overlayTextLocation = value;
				this.MarkDirty("OverlayTextLocation");
			}
		}

		/// <summary>
		/// Margin and padding come in horizontal and vertical pairs, each a double that is 0 until
		/// set.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextHorizontalMargin")]
		public double OverlayTextHorizontalMargin
		{
			get
			{
				return this._overlayTextHorizontalMargin;
			}
			set
			{
				this._overlayTextHorizontalMargin = value;
				this.MarkDirty("OverlayTextHorizontalMargin");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextVerticalMargin")]
		public double OverlayTextVerticalMargin
		{
			get
			{
				return this._overlayTextVerticalMargin;
			}
			set
			{
				this._overlayTextVerticalMargin = value;
				this.MarkDirty("OverlayTextVerticalMargin");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextHorizontalPadding")]
		public double OverlayTextHorizontalPadding
		{
			get
			{
				return this._overlayTextHorizontalPadding;
			}
			set
			{
				this._overlayTextHorizontalPadding = value;
				this.MarkDirty("OverlayTextHorizontalPadding");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextVerticalPadding")]
		public double OverlayTextVerticalPadding
		{
			get
			{
				return this._overlayTextVerticalPadding;
			}
			set
			{
				this._overlayTextVerticalPadding = value;
				this.MarkDirty("OverlayTextVerticalPadding");
			}
		}

		/// <summary>
		/// A plain double with no range check, so any value, including negative or NaN, is stored
		/// and marked as given.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextAngle")]
		public double OverlayTextAngle
		{
			get
			{
				return this._overlayTextAngle;
			}
			set
			{
				this._overlayTextAngle = value;
				this.MarkDirty("OverlayTextAngle");
			}
		}

		/// <summary>
		/// The overlay text has its own color, background and border color, next to the label
		/// brushes the range layer adds.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextColor")]
		public string OverlayTextColor
		{
			get
			{
				return this._overlayTextColor;
			}
			set
			{
				this._overlayTextColor = value;
				this.MarkDirty("OverlayTextColor");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBackground")]
		public string OverlayTextBackground
		{
			get
			{
				return this._overlayTextBackground;
			}
			set
			{
				this._overlayTextBackground = value;
				this.MarkDirty("OverlayTextBackground");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBorderColor")]
		public string OverlayTextBorderColor
		{
			get
			{
				return this._overlayTextBorderColor;
			}
			set
			{
				this._overlayTextBorderColor = value;
				this.MarkDirty("OverlayTextBorderColor");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBorderRadius")]
		public double OverlayTextBorderRadius
		{
			get
			{
				return this._overlayTextBorderRadius;
			}
			set
			{
				this._overlayTextBorderRadius = value;
				this.MarkDirty("OverlayTextBorderRadius");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBorderThickness")]
		public double OverlayTextBorderThickness
		{
			get
			{
				return this._overlayTextBorderThickness;
			}
			set
			{
				this._overlayTextBorderThickness = value;
				this.MarkDirty("OverlayTextBorderThickness");
			}
		}

		/// <summary>
		/// A zero value and an unset value look the same on this class, since both read back as
		/// false.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextVisible")]
		public bool OverlayTextVisible
		{
			get
			{
				return this._overlayTextVisible;
			}
			set
			{
				this._overlayTextVisible = value;
				this.MarkDirty("OverlayTextVisible");
			}
		}

		/// <summary>
		/// The overlay text can come from a member path on the data item (this property) or from
		/// the fixed OverlayText value below.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextMemberPath")]
		public string OverlayTextMemberPath
		{
			get
			{
				return this._overlayTextMemberPath;
			}
			set
			{
				this._overlayTextMemberPath = value;
				this.MarkDirty("OverlayTextMemberPath");
			}
		}

		/// <summary>
		/// Fixed overlay text, stored separately from OverlayTextMemberPath; both can be set at the
		/// same time.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayText")]
		public string OverlayText
		{
			get
			{
				return this._overlayText;
			}
			set
			{
				this._overlayText = value;
				this.MarkDirty("OverlayText");
			}
		}

		/// <summary>
		/// Color, background and border each have a shift (double), a mode (string) and a
		/// match-layer flag (bool), set independently of each other.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextColorShift")]
		public double OverlayTextColorShift
		{
			get
			{
				return this._overlayTextColorShift;
			}
			set
			{
				this._overlayTextColorShift = value;
				this.MarkDirty("OverlayTextColorShift");
			}
		}

		/// <summary>
		/// The mode strings are stored without any check against a list of allowed names.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextColorMode")]
		public string OverlayTextColorMode
		{
			get
			{
				return this._overlayTextColorMode;
			}
			set
			{
				this._overlayTextColorMode = value;
				this.MarkDirty("OverlayTextColorMode");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextColorMatchLayer")]
		public bool OverlayTextColorMatchLayer
		{
			get
			{
				return this._overlayTextColorMatchLayer;
			}
			set
			{
				this._overlayTextColorMatchLayer = value;
				this.MarkDirty("OverlayTextColorMatchLayer");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBackgroundShift")]
		public double OverlayTextBackgroundShift
		{
			get
			{
				return this._overlayTextBackgroundShift;
			}
			set
			{
				this._overlayTextBackgroundShift = value;
				this.MarkDirty("OverlayTextBackgroundShift");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBackgroundMode")]
		public string OverlayTextBackgroundMode
		{
			get
			{
				return this._overlayTextBackgroundMode;
			}
			set
			{
				this._overlayTextBackgroundMode = value;
				this.MarkDirty("OverlayTextBackgroundMode");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBackgroundMatchLayer")]
		public bool OverlayTextBackgroundMatchLayer
		{
			get
			{
				return this._overlayTextBackgroundMatchLayer;
			}
			set
			{
				this._overlayTextBackgroundMatchLayer = value;
				this.MarkDirty("OverlayTextBackgroundMatchLayer");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBorderShift")]
		public double OverlayTextBorderShift
		{
			get
			{
				return this._overlayTextBorderShift;
			}
			set
			{
				this._overlayTextBorderShift = value;
				this.MarkDirty("OverlayTextBorderShift");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBorderMode")]
		public string OverlayTextBorderMode
		{
			get
			{
				return this._overlayTextBorderMode;
			}
			set
			{
				this._overlayTextBorderMode = value;
				this.MarkDirty("OverlayTextBorderMode");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextBorderMatchLayer")]
		public bool OverlayTextBorderMatchLayer
		{
			get
			{
				return this._overlayTextBorderMatchLayer;
			}
			set
			{
				this._overlayTextBorderMatchLayer = value;
				this.MarkDirty("OverlayTextBorderMatchLayer");
			}
		}

		/// <summary>
		/// The four font properties and the three styling references carry NativeProperty in
		/// addition to ClientName, unlike the other properties of this class.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextFontFamily")]
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		public string OverlayTextFontFamily
		{
			get
			{
				return this._overlayTextFontFamily;
			}
			set
			{
				this._overlayTextFontFamily = value;
				this.MarkDirty("OverlayTextFontFamily");
			}
		}

		/// <summary>
		/// Defaults to 0, the same as an unset double, so a font size of 0 cannot be told apart
		/// from one that was never set.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextFontSize")]
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		public double OverlayTextFontSize
		{
			get
			{
				return this._overlayTextFontSize;
			}
			set
			{
				this._overlayTextFontSize = value;
				this.MarkDirty("OverlayTextFontSize");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextFontStyle")]
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		public string OverlayTextFontStyle
		{
			get
			{
				return this._overlayTextFontStyle;
			}
			set
			{
				this._overlayTextFontStyle = value;
				this.MarkDirty("OverlayTextFontStyle");
			}
		}

		[System.Runtime.CompilerServices.ClientNameAttribute("overlayTextFontWeight")]
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		public string OverlayTextFontWeight
		{
			get
			{
				return this._overlayTextFontWeight;
			}
			set
			{
				this._overlayTextFontWeight = value;
				this.MarkDirty("OverlayTextFontWeight");
			}
		}

		/// <summary>
		/// Stored only as a flag here; nothing in this class changes it.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isTargetingHorizontalAxis")]
		public bool IsTargetingHorizontalAxis
		{
			get
			{
				return this._isTargetingHorizontalAxis;
			}
			set
			{
				this._isTargetingHorizontalAxis = value;
				this.MarkDirty("IsTargetingHorizontalAxis");
			}
		}

		/// <summary>
		/// Reads and writes _stylingOverlayText, but passes the property name with its "Ref" suffix
		/// to MarkDirty, matching the other setters.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("stylingOverlayTextRef")]
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		public string StylingOverlayTextRef
		{
			get
			{
				return this._stylingOverlayText;
			}
			set
			{
				this._stylingOverlayText = value;
				this.MarkDirty("StylingOverlayTextRef");
			}
		}

		/// <summary>
		/// Like the other styling references, a string that holds a reference and not the styling
		/// itself.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("stylingShapeAnnotationRef")]
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		public string StylingShapeAnnotationRef
		{
			get
			{
				return this._stylingShapeAnnotation;
			}
			set
			{
				this._stylingShapeAnnotation = value;
				this.MarkDirty("StylingShapeAnnotationRef");
			}
		}

		/// <summary>
		/// The last styling reference; it follows the same field and dirty-name pattern as the two
		/// above.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("stylingAxisAnnotationRef")]
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		public string StylingAxisAnnotationRef
		{
			get
			{
				return this._stylingAxisAnnotation;
			}
			set
			{
				this._stylingAxisAnnotation = value;
				this.MarkDirty("StylingAxisAnnotationRef");
			}
		}
	}
	#endregion

	#pragma warning restore 1591
}
