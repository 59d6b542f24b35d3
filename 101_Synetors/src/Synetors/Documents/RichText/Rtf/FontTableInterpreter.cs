/*
 * Reads an RTF font table by walking the children of the fonttbl group. Each child group keyed by
 * f or by a theme-font name is handed to FontInterpreter.LoadFont. Its callback stores the
 * finished font in the owner's FontTable under the font's id. Only groups get actions here,
 * because the tag map is empty.
 */
using System;
using System.Collections.Generic;

using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
	internal class FontTableInterpreter : InterpreterBase<FontTableInterpreter>
	{
		/// <summary>
		/// A per-thread cache; FontInterpreter keeps a separate one, so loading a font during this
		/// walk does not reuse this instance.
		/// </summary>
		[ThreadStatic]
		private static FontTableInterpreter _instance;

		private static readonly Dictionary<string, Action<FontTableInterpreter, IRtfGroup>> _groupActionMap =
			CreateGroupActionMap();
		private static readonly Dictionary<string, Action<FontTableInterpreter, IRtfTag>> _tagActionMap =
			CreateTagActionMap();

		public FontTableInterpreter()
		{
		}

		protected override Dictionary<string, Action<FontTableInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			base.Initialize( owner );
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		protected override Dictionary<string, Action<FontTableInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		private static Dictionary<string, Action<FontTableInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			var map = new Dictionary<string, Action<FontTableInterpreter, IRtfGroup>>();
			map[ "fonttbl" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, null );
			// Theme-named groups take the same route as plain f groups, so theme entries also
			// reach FontInterpreter, whose tag map has actions for these names.
			map[ "f" ] = map[ "flomajor" ] = map[ "fhimajor" ] = map[ "fdbmajor" ] = map[ "fbimajor" ] = 
				map[ "flominor" ] = map[ "fhiminor" ] = map[ "fdbminor" ] = map[ "fbiminor" ] = ( i, g ) =>
				FontInterpreter.LoadFont( i._owner, g, ( id, font ) => i._owner.FontTable[ id ] = font );

			return map;
		}

		private static Dictionary<string, Action<FontTableInterpreter, IRtfTag>> CreateTagActionMap()
		{
			var map = new Dictionary<string, Action<FontTableInterpreter, IRtfTag>>();
			return map;
		}

		public static void LoadFontTable( RichTextDocumentInterpreter owner, IRtfGroup group )
		{
			// Returns after the walk; fonts reach the owner only through the LoadFont callback
			// above.
			GetInstance( ref _instance ).LoadGroup( owner, group );
		}
	}
}
