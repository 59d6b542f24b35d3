/*
 * Builds one font-table entry from an RTF font group. Tag actions fill a FontInfo struct with the
 * id, character set, code page, family kind, pitch and theme slot, while group actions append the
 * name text. When the name group ends, OnFontLoaded strips a character-set suffix from the name.
 * LoadFont drives the walk itself, turns the struct into a RichTextFont and reports it with its id
 * through the caller's callback, with cleanup running in a finally block.
 */
using System;
using System.Collections.Generic;

using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
	internal class FontInterpreter : InterpreterBase<FontInterpreter>
	{
		[ThreadStatic]
		private static FontInterpreter _instance;

		private static readonly Dictionary<string, Action<FontInterpreter, IRtfGroup>> _groupActionMap =
			CreateGroupActionMap();
		private static readonly Dictionary<string, Action<FontInterpreter, IRtfTag>> _tagActionMap =
			CreateTagActionMap();

		/// <summary>
		/// A mutable struct held in a field, so the lambdas below can assign its members in place;
		/// if it were a property, those assignments would target a copy and would not compile.
		/// </summary>
		private FontInfo _fontInfo;

		public FontInterpreter()
		{
		}

		protected override Dictionary<string, Action<FontInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			// A fresh default struct for each font, so nothing carries over from the font this
			// per-thread instance loaded before; Id is 0 and Name is null until tags or text set
			// them.
			_fontInfo = new FontInfo();
			base.Initialize( owner );
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		protected override Dictionary<string, Action<FontInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		private static Dictionary<string, Action<FontInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			var map = new Dictionary<string, Action<FontInterpreter, IRtfGroup>>();
			// Alternate-name text is collected apart from the main name and does not go through
			// suffix stripping.
			map[ "falt" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, t => i._fontInfo.AlternateFontName += t, false );
			map[ "f" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, i.OnFontLoaded, t => i._fontInfo.Name += t );

			return map;
		}

		private static Dictionary<string, Action<FontInterpreter, IRtfTag>> CreateTagActionMap()
		{
			var map = new Dictionary<string, Action<FontInterpreter, IRtfTag>>();
			map[ "cpg" ] = (i, t) => i._fontInfo.CodePage = t.ValueAsNumber;
			// For example, \f2 sets Id to 2; the same name is also a group key, where it collects
			// the name text instead.
			map[ "f" ] = (i, t) => i._fontInfo.Id = t.ValueAsNumber;
			map[ "fcharset" ] = (i, t) => i._fontInfo.CharSet = t.ValueAsNumber;
			// Each family tag overwrites Kind, so the last one seen in the group wins.
			map[ "fbidi" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Bidi;
			map[ "fdecor" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Decor;
			map[ "fmodern" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Modern;
			map[ "fnil" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Nil;
			map[ "froman" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Roman;
			map[ "fscript" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Script;
			map[ "fswiss" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Swiss;
			map[ "ftech" ] = (i, t) => i._fontInfo.Kind = RtfFontKind.Tech;
			map[ "fprq" ] = (i, t) => i.SetFontPitch( t.ValueAsNumber );
			// Theme tags set ThemeType, and ToRichTextFont gives ThemeType precedence over the
			// font name.
			map[ "fbimajor" ] = (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MajorComplexScript;
			map[ "fdbmajor" ] = ( i, t ) => i._fontInfo.ThemeType = RtfThemeFontType.MajorDoubleByte;
			map[ "fhimajor" ] = ( i, t ) => i._fontInfo.ThemeType = RtfThemeFontType.MajorHighAnsi;
			map[ "flomajor" ] = ( i, t ) => i._fontInfo.ThemeType = RtfThemeFontType.MajorLowAnsi;
			map[ "fbiminor" ] = ( i, t ) => i._fontInfo.ThemeType = RtfThemeFontType.MinorComplexScript;
			map[ "fdbminor" ] = ( i, t ) => i._fontInfo.ThemeType = RtfThemeFontType.MinorDoubleByte;
			map[ "fhiminor" ] = ( i, t ) => i._fontInfo.ThemeType = RtfThemeFontType.MinorHighAnsi;
			map[ "flominor" ] = ( i, t ) => i._fontInfo.ThemeType = RtfThemeFontType.MinorLowAnsi;

			return map;
		}

		public static void LoadFont( RichTextDocumentInterpreter owner, IRtfGroup group, Action<int, RichTextFont> completedCallback )
		{
			// The struct is read after VisitGroup but before Cleanup, which runs in finally even
			// when the visit or the callback throws.
			var instance = GetInstance( ref _instance );
			try
			{
				instance.Initialize( owner );
				instance.VisitGroup( group );

				completedCallback( instance._fontInfo.Id, instance._fontInfo.ToRichTextFont() );
			}
			finally
			{
				instance.Cleanup();
			}
		}

		private void OnFontLoaded()
		{
			// The suffix is removed once: a 10-character name ending in a 4-character suffix keeps
			// its first 6 characters. A null suffix or name, or a name that does not end with the
			// suffix, leaves Name unchanged.
			string suffixes = RtfUtilities.GetCharSetFontNameSuffixes( _fontInfo.CharSet );
			if ( suffixes != null && _fontInfo.Name != null && _fontInfo.Name.EndsWith( suffixes ) )
				_fontInfo.Name = _fontInfo.Name.Substring( 0, _fontInfo.Name.Length - suffixes.Length );
		}

		private void SetFontPitch( int pitchType )
		{
			// Values other than 0, 1 and 2 leave Pitch as it was, which after Initialize is the
			// enum's default.
			switch ( pitchType )
			{
				case 0: // RTF Spec 1.6: Unknown.
					_fontInfo.Pitch = RtfFontPitch.Default;
					break;
				case 1: // RTF Spec 1.6: Fixed Pitch Font.
					_fontInfo.Pitch = RtfFontPitch.Fixed;
					break;
				case 2: // RTF Spec 1.6: Variable Pitch Font.
					_fontInfo.Pitch = RtfFontPitch.Variable;
					break;
			}
		}

		/// <summary>
		/// Holds one font's properties during the walk and is replaced as a whole by Initialize.
		/// </summary>
		private struct FontInfo
		{
			public string AlternateFontName;
			public int Id;
			public RtfFontKind Kind;
			public RtfFontPitch Pitch;
			public int CharSet;
			public int CodePage;
			public string Name;
			public RtfThemeFontType ThemeType;

			public RichTextFont ToRichTextFont()
			{
				// Any of the eight theme slots yields a theme font through the conversion from
				// ThemeFontType, ignoring Name. Any other ThemeType uses the name, and a missing
				// name gives default(RichTextFont).
				switch ( ThemeType )
				{
					case RtfThemeFontType.MajorLowAnsi:
					case RtfThemeFontType.MajorHighAnsi:
					case RtfThemeFontType.MajorDoubleByte:
					case RtfThemeFontType.MajorComplexScript:
						return ThemeFontType.MajorFont;
					case RtfThemeFontType.MinorLowAnsi:
					case RtfThemeFontType.MinorHighAnsi:
					case RtfThemeFontType.MinorDoubleByte:
					case RtfThemeFontType.MinorComplexScript:
						return ThemeFontType.MinorFont;
						default:
						return ( Name != null ) ? (RichTextFont)Name : default( RichTextFont );
				}
			}
		}
	}
}
