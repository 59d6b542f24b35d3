/*
 * Collects the text of a "colorschememapping" group and passes it to
 * RtfUtilities.DecodeHexEncodedXml. LoadColorScheme takes a per-thread interpreter and runs the
 * base LoadGroup, which initializes it, visits the group and cleans up even on failure. The
 * group's handler visits its children with AppendColorSchemeMappingText as the text target, so
 * every text run is concatenated into _colorSchemeMapping. FinalizeColorSchemeMapping then runs
 * after the last child.
 */
namespace Synetors.Documents.RichText.Rtf
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal class ColorSchemeMappingInterpreter : InterpreterBase<ColorSchemeMappingInterpreter>
	{
        #region Member Variables

        [ThreadStatic]
		private static ColorSchemeMappingInterpreter _instance;
        private static readonly Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfTag>> _tagActionMap = CreateTagActionMap();
        /// <summary>
        /// Accumulated text of the current group; null means no text has arrived yet.
        /// </summary>
        private string _colorSchemeMapping;

        #endregion // Member Variables

        #region Properties

        #region Protected properties

        #region GroupActionMap

		protected override Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

        #endregion // GroupActionMap

        #region TagActionMap

		protected override Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // TagActionMap

		#endregion // Protected properties
		#endregion // Properties

        #region Methods

		#region Private methods

		#region CreateGroupActionMap

		private static Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfGroup>> map = new Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfGroup>>();

			// Passing false keeps any trailing semicolon on each text run. Nested non-extension
			// groups without their own entry inherit this same text target, so their text is
			// appended too.
			map["colorschememapping"] = (i, g) => i.VisitChildrenOfGroup(g, null, i.FinalizeColorSchemeMapping, i.AppendColorSchemeMappingText, false);

			return map;
		}

		#endregion // CreateGroupActionMap

		#region CreateTagActionMap

		private static Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfTag>> map = new Dictionary<string, Action<ColorSchemeMappingInterpreter, Itenso.Rtf.IRtfTag>>();

			return map;
		}

		#endregion // CreateTagActionMap

		/// <summary>
		/// Loads the color scheme mapping from the specified group.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="group"></param>
		public static void LoadColorScheme( RichTextDocumentInterpreter owner, Itenso.Rtf.IRtfGroup group )
		{
			// Returns this thread's cached instance unless it is already in use, in which case a
			// new one serves this call.
			ColorSchemeMappingInterpreter interpreter = GetInstance( ref _instance );

			interpreter.LoadGroup( owner, group );
		}

		#endregion // Private methods

		#region IColorSchemeMappingInterpreter

        /// <summary>
        /// Initialize the interpreter for a color scheme mapping
        /// </summary>
        /// <param name="owner"></param>
		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			// Discards text left over from an earlier load on a reused instance.
			_colorSchemeMapping = null;

			base.Initialize( owner);
		}

        /// <summary>
        /// Called when unsupported RTF content is detected
        /// </summary>
		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		#endregion // IColorSchemeMappingInterpreter

		#region ShapeInterpreter

		private void AppendColorSchemeMappingText( string s )
		{
			// Concatenating onto null yields just s, so the first run needs no special case; for
			// example, runs "ab" then "cd" give "abcd".
			_colorSchemeMapping += s;
		}

		private void FinalizeColorSchemeMapping()
		{
			// A group with no text leaves the field null, so there is nothing to decode.
			if ( _colorSchemeMapping == null )
				return;

			RtfUtilities.DecodeHexEncodedXml( _colorSchemeMapping );

			// Reset so a later colorschememapping group starts from an empty buffer.
			_colorSchemeMapping = null;
		}

		#endregion // ShapeInterpreter

        #endregion // Methods
    }
}
