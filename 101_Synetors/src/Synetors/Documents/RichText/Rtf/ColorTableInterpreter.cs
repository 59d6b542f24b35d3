/*
 * Builds the owner's color table from an RTF color table group, adding one ColorInfo per entry.
 * LoadColorTable reuses a per-thread interpreter instance, and Initialize starts it with an empty
 * builder. While the group's children are visited, each color tag found in the tag map writes one
 * field of the current builder. Each time OnColorCompleted runs, it turns the builder into a
 * ColorInfo, appends it to _owner.ColorTable and starts a new builder. So entries land in the
 * table in the order they appear.
 */
using System;
using System.Collections.Generic;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	#region ColorTableInterpreter

	internal class ColorTableInterpreter : InterpreterBase<ColorTableInterpreter>
	{
		#region Members

		/// <summary>
		/// Both maps are static, so they are built once and shared by every instance. The base
		/// class reads them through the GroupActionMap and TagActionMap overrides.
		/// </summary>
		private static readonly Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<ColorTableInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		#endregion //Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorTableInterpreter"/> class.
		/// </summary>
		public ColorTableInterpreter()
		{
		} 
		#endregion //Constructor

		#region Base class overrides

		#region GroupActionMap
		/// <summary>
		/// Returns the map used for resolving actions associated with a group based on its tag name.
		/// </summary>
		protected override Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>> GroupActionMap
		{
			get
			{
				return _groupActionMap;
			}
		}
		#endregion //GroupActionMap	
    
		#region Initialize
		/// <summary>Called to initialize the interpreter immediately before visiting a content group.</summary>
		/// <param name="owner">The root <see cref="RichTextDocumentInterpreter"/> that owns this interpreter.</param>
		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			// Without this reset, values left over from an earlier load on the same reused
			// instance would merge into the first new entry.
			this._currentColorInfoBuilder = new ColorInfoBuilder();

			base.Initialize(owner);
		}
		#endregion //Initialize

		#region OnUnsupportedContentDetected
		/// <summary>
		/// <para>Called when an unsupported piece of content is detected.</para>
		/// <para>The default implementation will call <see cref="RichTextDocumentInterpreter.OnUnsupportedContentDetected"/> on the owning root <see cref="RichTextDocumentInterpreter"/>.</para>
		/// </summary>
		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		} 
		#endregion //OnUnsupportedContentDetected

		#region TagActionMap
		/// <summary>
		/// Returns the map used for resolving actions associated with a tag based on its tag name.
		/// </summary>
		protected override Dictionary<string, Action<ColorTableInterpreter, IRtfTag>> TagActionMap
		{
			get
			{
				return _tagActionMap;
			}
		}
		#endregion //TagActionMap 

		#endregion // Base class overrides

		#region Methods

		#region CreateGroupActionMap
		private static Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>> map = new Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>>();

			// OnColorCompleted fills the string-callback slot, the same slot where
			// DocumentInfoInterpreter passes its text accumulator.
			map["colortbl"] = (i, g) => i.VisitChildrenOfGroup(g, null, null, i.OnColorCompleted, true);

			return map;
		} 
		#endregion //CreateGroupActionMap

		#region CreateTagActionMap
		private static Dictionary<string, Action<ColorTableInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<ColorTableInterpreter, IRtfTag>> map = new Dictionary<string, Action<ColorTableInterpreter, IRtfTag>>();

			// Each tag overwrites one builder field, so if a tag repeats within an entry, the last
			// value wins.
			map["blue"] = (i, t) => i._currentColorInfoBuilder.B = GetByte(t);
			map["green"] = (i, t) => i._currentColorInfoBuilder.G = GetByte(t);
			map["red"] = (i, t) => i._currentColorInfoBuilder.R = GetByte(t);
			map["cshade"] = (i, t) => i._currentColorInfoBuilder.Shade = GetByte(t);

			map["caccentone"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent1;
			map["caccenttwo"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent2;
			map["caccentthree"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent3;
			map["caccentfour"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent4;
			map["caccentfive"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent5;
			map["caccentsix"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent6;
			// Chained assignment registers both tag names to the same lambda, so either name sets
			// Background1.
			map["cbackgroundone"] = map["cmainlightone"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Background1;
			map["cbackgroundtwo"] = map["cmainlighttwo"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Background2;
			map["cmaindarkone"] = map["ctextone"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Text1;
			map["cmaindarktwo"] = map["ctexttwo"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Text2;
			map["cfollowedhyperlink"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Followed;
			map["chyperlink"] = (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Hyperlink;

			map["ctint"] = (i, t) => i._currentColorInfoBuilder.Tint = GetByte(t);

			return map;
		} 
		#endregion //CreateTagActionMap

		#region LoadColorTable
		/// <summary>
		/// GetInstance receives the thread-static field by reference, so calls on the same thread
		/// go through that field rather than a new interpreter each time.
		/// </summary>
		public static void LoadColorTable(RichTextDocumentInterpreter owner, IRtfGroup colorTableGroup)
		{
			GetInstance(ref _instance).LoadGroup(owner, colorTableGroup);
		}
		#endregion //LoadColorTable

		#region OnColorCompleted
		/// <summary>
		/// The string argument is ignored. Appending before resetting keeps each ColorInfo's table
		/// index equal to its entry's position in the group.
		/// </summary>
		private void OnColorCompleted(string shouldBeEmpty)
		{
			// Use the ColorInfo builder to merge in the rtf info
			_owner.ColorTable.Add(_currentColorInfoBuilder.CreateColorInfo());

			_currentColorInfoBuilder = new ColorInfoBuilder();
		}
		#endregion //OnColorCompleted
  

		#endregion //Methods

		#region Types

		#region ColorInfoBuilder
		/// <summary>
		/// The fields are nullable so an absent tag can be told apart from an explicit 0. Because
		/// this is a struct, new ColorInfoBuilder() clears every field to null.
		/// </summary>
		private struct ColorInfoBuilder
		{			
			public byte? R;
			public byte? G;
			public byte? B;
			public byte? Shade, Tint;
			public ThemeColorType? ThemeColorType;

			public ColorInfo CreateColorInfo()
			{
				// An entry that set no field at all becomes ColorInfo.Automatic rather than a
				// white RGB color.
				if (this.HasAnyData == false)
					return ColorInfo.Automatic;

				// A null result means neither tint nor shade gives anything to apply, so the
				// constructors without tint/shade are used below.
				var tintsAndShades = SerializationUtilities.MergeTintAndShadeValues(this.Tint, this.Shade);
				// When a theme tag was seen, the theme color wins and any R, G or B values in the
				// same entry are dropped.
				if (this.ThemeColorType != null)
				{
					if (tintsAndShades != null)
						return new ColorInfo(this.ThemeColorType.Value, tintsAndShades.Value);
					else
						return new ColorInfo(this.ThemeColorType.Value);
				}
				// Missing channels default to 0xFF. For example, an entry with only red set to 0
				// yields A=FF, R=00, G=FF, B=FF (cyan).
				var foreColor = System.Windows.Media.Color.FromArgb(0xFF, this.R ?? 0xFF, this.G ?? 0xFF, this.B ?? 0xFF);
				if (tintsAndShades != null)
					return new ColorInfo(foreColor, tintsAndShades.Value);
				else
					return new ColorInfo(foreColor);
			}

			private bool HasAnyData
			{
				get
				{
					if (this.R != null ||
						this.G != null ||
						this.B != null ||
						this.Shade != null ||
						this.Tint != null ||
						this.ThemeColorType != null)
						return true;

					return false;
				}
			}
		} 
		#endregion //ColorInfoBuilder

		#endregion //Types

		#region Private Members

		/// <summary>
		/// ThreadStatic gives each thread its own cached interpreter, so threads loading at the
		/// same time do not share builder or owner state.
		/// </summary>
		[ThreadStatic]
		private static ColorTableInterpreter _instance;
		private ColorInfoBuilder _currentColorInfoBuilder;                

		#endregion //Private Members
	}

	#endregion //ColorTableInterpreter
}
