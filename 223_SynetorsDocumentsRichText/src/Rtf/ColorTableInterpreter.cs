/*
 * Builds the document color table from an RTF colortbl group. LoadColorTable takes this thread's
 * reused instance and hands the group to LoadGroup. As children are visited, control words such as
 * red, green, blue, ctint, cshade and the theme color words set fields of one ColorInfoBuilder,
 * and each text callback turns the builder into a ColorInfo, appends it to the owner's ColorTable
 * and resets it. Entries therefore land in the table in document order, and that position is the
 * index other interpreters, such as the background one, use to look colors up.
 */
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Synetors.Documents.RichText.Rtf
{
    internal class ColorTableInterpreter : InterpreterBase<ColorTableInterpreter>
    {
        #region Fields

        [ThreadStatic]
        private static ColorTableInterpreter _instance;

        private static readonly Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<ColorTableInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

        /// <summary>
        /// Holds the components seen since the last completed entry; the default value has every
        /// field null, which HasAnyData reads as an empty entry.
        /// </summary>
        private ColorInfoBuilder _currentColorInfoBuilder;

        #endregion // Fields

        #region Methods

        public ColorTableInterpreter()
        {

        }

        #region CreateGroupActionMap
        private static Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            // OnColorCompleted is the text callback, so each text run in the table closes one
            // entry.
            return new Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>>
            {
                { "colortbl", (i, g) => i.VisitChildrenOfGroup(g, null, null, i.OnColorCompleted, true) }
            };
        }
        #endregion // CreateGroupActionMap

        /// <summary>
        /// A mapping from one string specifying the tag being visited to an <see cref="Action&lt;ColorTableInterpreter, IRtfTag&gt;"/>
        /// specifying what action to take on this <see cref="ColorTableInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<ColorTableInterpreter, IRtfTag>> TagActionMap { get { return _tagActionMap; } }

        /// <summary>
        /// A mapping from one string specifying the group being visited to an <see cref="Action&lt;ColorTableInterpreter, IRtfGroup&gt;"/>
        /// specifying what action to take on this <see cref="ColorTableInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<ColorTableInterpreter, IRtfGroup>> GroupActionMap { get { return _groupActionMap; } }

        #region CreateTagActionMap
        private static Dictionary<string, Action<ColorTableInterpreter, IRtfTag>> CreateTagActionMap()
        {
            // Several words share a theme type: cmainlightone and cbackgroundone both give
            // Background1, and cmaindarkone and ctextone both give Text1. A later theme word in
            // the same entry overwrites an earlier one.
            return new Dictionary<string, Action<ColorTableInterpreter, IRtfTag>>
            {
                { "blue", (i, t) => i._currentColorInfoBuilder.B = InterpreterBase<ColorTableInterpreter>.GetByte(t) },
                { "green", (i, t) => i._currentColorInfoBuilder.G = InterpreterBase<ColorTableInterpreter>.GetByte(t) },
                { "red", (i, t) => i._currentColorInfoBuilder.R = InterpreterBase<ColorTableInterpreter>.GetByte(t) },
                { "cshade", (i, t) => i._currentColorInfoBuilder.Shade = InterpreterBase<ColorTableInterpreter>.GetByte(t) },
                { "caccentone", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent1 },
                { "caccenttwo", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent2 },
                { "caccentthree", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent3 },
                { "caccentfour", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent4 },
                { "caccentfive", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent5 },
                { "caccentsix", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Accent6 },
                { "cbackgroundone", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Background1 },
                { "cbackgroundtwo", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Background2 },
                { "cfollowedhyperlink", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.FollowedHyperlink },
                { "chyperlink", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Hyperlink },
                { "cmainlightone", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Background1 },
                { "cmainlighttwo", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Background2 },
                { "cmaindarkone", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Text1 },
                { "cmaindarktwo", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Text2 },
                { "ctextone", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Text1 },
                { "ctexttwo", (i, t) => i._currentColorInfoBuilder.ThemeColorType = ThemeColorType.Text2 },
                { "ctint", (i, t) => i._currentColorInfoBuilder.Tint = InterpreterBase<ColorTableInterpreter>.GetByte(t) },
            };
        }
        #endregion // CreateTagActionMap

        #region Initialize
        protected override void Initialize(RichTextDocumentInterpreter owner)
        {
            // Resets the builder because the instance is reused; otherwise components left from a
            // previous table could merge into this table's first entry.
            this._currentColorInfoBuilder = default(ColorInfoBuilder);
            base.Initialize(owner);
        }
        #endregion // Initialize

        #region LoadColorTable
        public static void LoadColorTable(RichTextDocumentInterpreter owner, IRtfGroup colorTableGroup)
        {
            var colorTableInterpreter = InterpreterBase<ColorTableInterpreter>.GetInstance(ref _instance);
            colorTableInterpreter.LoadGroup(owner, colorTableGroup);
        }
        #endregion //LoadColorTable

        #region OnColorCompleted
        private void OnColorCompleted(string shouldBeEmpty)
        {
            // The text passed in is not read; completion alone adds the entry, so an entry with no
            // components still adds ColorInfo.Automatic and occupies an index.
            this._owner.ColorTable.Add(this._currentColorInfoBuilder.CreateColorInfo());
            // Cleared so the next entry doesn't inherit this entry's components.
            this._currentColorInfoBuilder = default(ColorInfoBuilder);
        }
        #endregion // OnColorCompleted

        #region OnUnsupportedContentDetected
        public override void OnUnsupportedContentDetected()
        {
            this._owner.OnUnsupportedContentDetected();
        }
        #endregion // OnUnsupportedContentDetected

        #endregion // Methods

        #region ColorInfoBuilder Struct

        /// <summary>
        /// Nullable fields record whether a component was given at all, which a plain byte could
        /// not tell apart from an explicit 0.
        /// </summary>
        private struct ColorInfoBuilder
        {
            #region Fields
            public byte? R;
            public byte? G;
            public byte? B;
            public byte? Shade;
            public byte? Tint;

            public ThemeColorType? ThemeColorType;
            #endregion // Fields

            #region CreateColorInfo
            public ColorInfo CreateColorInfo()
            {
                // An entry with nothing set becomes ColorInfo.Automatic rather than a concrete
                // color.
                if (!this.HasAnyData)
                    return ColorInfo.Automatic;

                // Tint and shade are folded into a single value; when the merge yields none, the
                // colors below are built without it.
                var mergedTintShade = SerializationUtilities.MergeTintAndShadeValues(this.Tint, this.Shade);

                // A theme color takes precedence over any red, green or blue in the same entry:
                // ctextone together with red 255 gives a Text1 entry, and the red is dropped.
                if (this.ThemeColorType.HasValue)
                {
                    if (mergedTintShade.HasValue)
                        return new ColorInfo(this.ThemeColorType.Value, mergedTintShade.Value);

                    return new ColorInfo(this.ThemeColorType.Value);
                }

                // Missing channels default to 0, so an entry giving only red 0 becomes black (0,
                // 0, 0), fully opaque.
                var color = Color.FromArgb(255, this.R ?? 0, this.G ?? 0, this.B ?? 0);
                // Red 255, green 0, blue 0 with no tint or shade returns opaque red; when tint or
                // shade is present, the merged value is attached.
                if (mergedTintShade.HasValue)
                    return new ColorInfo(color, mergedTintShade.Value);

                return new ColorInfo(color);
            }
            #endregion // CreateColorInfo

            #region HasAnyData

            private bool HasAnyData
            {
                get
                {
                    // True if any channel, tint, shade or theme word was seen for this entry.
                    return this.R.HasValue
                        || this.G.HasValue
                        || this.B.HasValue
                        || this.Shade.HasValue
                        || this.Tint.HasValue
                        || this.ThemeColorType.HasValue;
                }
            }
            #endregion // HasAnyData

        }
        #endregion // ColorInfoBuilder Struct
    }
}
