/*
 * Holds the settings of a legend description: a background string and six reference strings for
 * legend item mouse events and legend text changes. Each property's setter stores the new value in
 * its backing field and then calls MarkDirty from the Description base with the property's C#
 * name. No setter checks for null or compares against the current value, so every assignment calls
 * MarkDirty, including one that repeats the current value. The class is abstract, so a concrete
 * description derives from it and may override the virtual Type string.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of LegendBase: one property for each entry
	/// LegendBaseDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class LegendBaseDescription : Description
	{
		/// <summary>
		/// Returns the fixed name "LegendBase" no matter what state the object holds. It is
		/// virtual, so a derived description can report its own name instead.
		/// </summary>
		public virtual string Type
		{
			get { return "LegendBase"; }
		}

		private string _background;
		[ClientName("background")]
		public string Background
		{
			get { return _background; }
			// Stores the value first and then marks it, so MarkDirty runs after the field already
			// holds the new background. The name passed is the C# property name "Background", not
			// the client name "background".
			set
			{
				_background = value;
				MarkDirty("Background");
			}
		}

		/// <summary>
		/// This and the next five properties carry NativeProperty as well as ClientName, unlike
		/// Background. Otherwise each one follows the same store-then-MarkDirty pattern, and each
		/// passes its own property name as a literal string.
		/// </summary>
		private string _legendItemMouseLeftButtonDownRef;
		[NativeProperty]
		[ClientName("legendItemMouseLeftButtonDownRef")]
		public string LegendItemMouseLeftButtonDownRef
		{
			get { return _legendItemMouseLeftButtonDownRef; }
			set
			{
				_legendItemMouseLeftButtonDownRef = value;
				MarkDirty("LegendItemMouseLeftButtonDownRef");
			}
		}

		private string _legendItemMouseLeftButtonUpRef;
		[NativeProperty]
		[ClientName("legendItemMouseLeftButtonUpRef")]
		public string LegendItemMouseLeftButtonUpRef
		{
			get { return _legendItemMouseLeftButtonUpRef; }
			set
			{
				_legendItemMouseLeftButtonUpRef = value;
				MarkDirty("LegendItemMouseLeftButtonUpRef");
			}
		}

		private string _legendItemMouseEnterRef;
		[NativeProperty]
		[ClientName("legendItemMouseEnterRef")]
		public string LegendItemMouseEnterRef
		{
			get { return _legendItemMouseEnterRef; }
			set
			{
				_legendItemMouseEnterRef = value;
				MarkDirty("LegendItemMouseEnterRef");
			}
		}

		private string _legendItemMouseLeaveRef;
		[NativeProperty]
		[ClientName("legendItemMouseLeaveRef")]
		public string LegendItemMouseLeaveRef
		{
			get { return _legendItemMouseLeaveRef; }
			set
			{
				_legendItemMouseLeaveRef = value;
				MarkDirty("LegendItemMouseLeaveRef");
			}
		}

		private string _legendItemMouseMoveRef;
		[NativeProperty]
		[ClientName("legendItemMouseMoveRef")]
		public string LegendItemMouseMoveRef
		{
			get { return _legendItemMouseMoveRef; }
			set
			{
				_legendItemMouseMoveRef = value;
				MarkDirty("LegendItemMouseMoveRef");
			}
		}

		private string _legendTextContentChangedRef;
		[NativeProperty]
		[ClientName("legendTextContentChangedRef")]
		public string LegendTextContentChangedRef
		{
			get { return _legendTextContentChangedRef; }
			set
			{
				_legendTextContentChangedRef = value;
				MarkDirty("LegendTextContentChangedRef");
			}
		}
	}
}
