/*
 * Collects the text of an RTF colorschememapping group and decodes it as hex-encoded XML.
 * LoadColorScheme fetches this thread's reused instance and hands the group to the base LoadGroup.
 * While the group's children are visited, AppendColorSchemeMappingText concatenates each text
 * piece into one buffer, and FinalizeColorSchemeMapping passes the whole buffer to
 * RtfUtilities.DecodeHexEncodedXml and then clears it.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf.Interpreter;
using System.Windows;
using Synetors.Documents.Core.Text;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Support;

namespace Synetors.Documents.RichText.Rtf
{
    internal class ColorSchemeMappingInterpreter : InterpreterBase<ColorSchemeMappingInterpreter>
    {
        #region Fields

        /// <summary>
        /// Per-thread cached instance; the text buffer belongs to the instance, so threads loading
        /// at the same time don't mix their text.
        /// </summary>
        [ThreadStatic]
        private static ColorSchemeMappingInterpreter _instance;

        private static readonly Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
        /// <summary>
        /// Null means no text has been collected yet; Initialize and FinalizeColorSchemeMapping
        /// both set it back to null.
        /// </summary>
        private string _colorSchemeMapping;

        #endregion // Fields

        #region Methods

        public ColorSchemeMappingInterpreter()
        {

        }

        #region CreateGroupActionMap
        private static Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            // Only the colorschememapping group is handled, with FinalizeColorSchemeMapping and
            // AppendColorSchemeMappingText as its finishing and text callbacks; the tag map is
            // empty, so no control word inside has an action of its own.
            return new Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfGroup>>
            {
                { "colorschememapping", (i, g) => i.VisitChildrenOfGroup(g, null, i.FinalizeColorSchemeMapping, i.AppendColorSchemeMappingText, false) },
            };
        }
        #endregion // CreateGroupActionMap

        /// <summary>
        /// A mapping from one string specifying the tag being visited to an <see cref="Action&lt;ColorSchemeMappingInterpreter, IRtfTag&gt;"/>
        /// specifying what action to take on this <see cref="ColorSchemeMappingInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfTag>> TagActionMap { get { return _tagActionMap; } }

        /// <summary>
        /// A mapping from one string specifying the group being visited to an <see cref="Action&lt;ColorSchemeMappingInterpreter, IRtfGroup&gt;"/>
        /// specifying what action to take on this <see cref="ColorSchemeMappingInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfGroup>> GroupActionMap { get { return _groupActionMap; } }

        #region CreateTagActionMap
        private static Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfTag>> CreateTagActionMap()
        {
            return new Dictionary<string, Action<ColorSchemeMappingInterpreter, IRtfTag>>
            {
            };
        }
        #endregion // CreateTagActionMap

        #region Initialize
        protected override void Initialize(RichTextDocumentInterpreter owner)
        {
            // Cleared because the instance is reused on this thread; text left from an earlier
            // load that never reached FinalizeColorSchemeMapping would otherwise be prefixed to
            // this one.
            this._colorSchemeMapping = null;
            base.Initialize(owner);
        }
        #endregion // Initialize

        #region LoadColorScheme
        public static void LoadColorScheme(RichTextDocumentInterpreter owner, IRtfGroup group)
        {
            var colorSchemeInterpreter = InterpreterBase<ColorSchemeMappingInterpreter>.GetInstance(ref _instance);
            colorSchemeInterpreter.LoadGroup(owner, group);
        }
        #endregion //LoadColorScheme

        #region OnUnsupportedContentDetected
        public override void OnUnsupportedContentDetected()
        {
            this._owner.OnUnsupportedContentDetected();
        }
        #endregion // OnUnsupportedContentDetected

        #region AppendColorSchemeMappingText
        private void AppendColorSchemeMappingText(string s)
        {
            // Concatenating onto null yields just s, so the first piece needs no special case;
            // pieces "ab" then "cd" give "abcd".
            this._colorSchemeMapping += s;
        }
        #endregion // AppendColorSchemeMappingText

        #region FinalizeColorSchemeMapping
        private void FinalizeColorSchemeMapping()
        {
            // A group with no text never set the buffer, so there is nothing to decode.
            if (this._colorSchemeMapping == null)
                return;
            RtfUtilities.DecodeHexEncodedXml(this._colorSchemeMapping);
            // Reset so a later colorschememapping group starts from an empty buffer.
            this._colorSchemeMapping = null;
        }
        #endregion // FinalizeColorSchemeMapping

        #endregion // Methods
    }
}
