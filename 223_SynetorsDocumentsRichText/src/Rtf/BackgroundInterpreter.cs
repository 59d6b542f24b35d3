/*
 * Reads an RTF background group and reports the page background color it describes. LoadBackground
 * takes this thread's reused instance, resets it, visits the group and passes the result to the
 * caller's callback, with Cleanup running afterwards. Visiting the background group descends into
 * its children, and each shp group is handed to ShapeInterpreter, which calls OnShapeLoaded with
 * the shape's properties. OnShapeLoaded turns a filled background shape's Escher fill value into a
 * color, using the owner's color table when the color is given by index, so that table must
 * already be loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Itenso.Rtf.Interpreter;
using System.Windows;
using Synetors.Documents.Core.Text;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Support;
using Synetors.Documents.Core;
using System.Xml.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    internal class BackgroundInterpreter : InterpreterBase<BackgroundInterpreter>
    {
        #region Fields

        /// <summary>
        /// ThreadStatic gives each thread its own cached interpreter, so loads on different threads
        /// don't share the mutable _currentBackgroundColor; GetInstance receives this field by
        /// reference.
        /// </summary>
        [ThreadStatic]
        private static BackgroundInterpreter _instance;

        private static readonly Dictionary<string, Action<BackgroundInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<BackgroundInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
        /// <summary>
        /// Result of the current load: null until a qualifying shape is seen, and overwritten by
        /// each later one, so the last filled background shape wins.
        /// </summary>
        private ColorInfo _currentBackgroundColor;

        #endregion // Fields

        #region Methods

        public BackgroundInterpreter()
        {

        }

        #region CreateGroupActionMap
        private static Dictionary<string, Action<BackgroundInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            // Only background and shp groups are acted on; a shp group goes to ShapeInterpreter
            // with OnShapeLoaded as its callback, so the shape's properties come back into this
            // instance.
            return new Dictionary<string, Action<BackgroundInterpreter, IRtfGroup>>
            {
                { "background", (i, g) => i.VisitChildrenOfGroup(g, null, null, null, true) },
                { "shp", (i, g) => ShapeInterpreter.LoadShape(i._owner, g, i.OnShapeLoaded) },
            };
        }
        #endregion // CreateGroupActionMap

        /// <summary>
        /// A mapping from one string specifying the tag being visited to an <see cref="Action&lt;BackgroundInterpreter, IRtfTag&gt;"/>
        /// specifying what action to take on this <see cref="BackgroundInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<BackgroundInterpreter, IRtfTag>> TagActionMap { get { return _tagActionMap; } }

        /// <summary>
        /// A mapping from one string specifying the group being visited to an <see cref="Action&lt;BackgroundInterpreter, IRtfGroup&gt;"/>
        /// specifying what action to take on this <see cref="BackgroundInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<BackgroundInterpreter, IRtfGroup>> GroupActionMap { get { return _groupActionMap; } }

        #region CreateTagActionMap
        private static Dictionary<string, Action<BackgroundInterpreter, IRtfTag>> CreateTagActionMap()
        {
            // No control word has an action of its own here; the color arrives only through shape
            // properties.
            return new Dictionary<string, Action<BackgroundInterpreter, IRtfTag>>
            {
            };
        }
        #endregion // CreateTagActionMap

        #region Initialize
        protected override void Initialize(RichTextDocumentInterpreter owner)
        {
            // The instance is reused on this thread, so a color from an earlier load must be
            // cleared or it would carry into this one.
            this._currentBackgroundColor = null;

            base.Initialize(owner);
        }
        #endregion // Initialize

        #region LoadBackground
        public static void LoadBackground(RichTextDocumentInterpreter owner, IRtfGroup group, Action<ColorInfo> completedCallback)
        {
            var backgroundInterpreter = InterpreterBase<BackgroundInterpreter>.GetInstance(ref _instance);
            try
            {
                backgroundInterpreter.Initialize(owner);

                backgroundInterpreter.VisitGroup(group); // invoke the visitor
                // Receives null when the group held no filled background shape. This call is
                // skipped if the visit throws, but Cleanup still runs.
                completedCallback(backgroundInterpreter._currentBackgroundColor);
            }
            finally
            {
                backgroundInterpreter.Cleanup();
            }
        }
        #endregion //LoadBackground

        #region OnUnsupportedContentDetected
        public override void OnUnsupportedContentDetected()
        {
            // Forwards to the owner so unsupported content inside the background is reported at
            // document level.
            this._owner.OnUnsupportedContentDetected();
        }
        #endregion // OnUnsupportedContentDetected

        #region OnShapeLoaded
        private void OnShapeLoaded(ShapeInfo shapeInfo)
        {
            // Each property starts as null so a missing property can be told apart from one given
            // as false or zero.
            bool? fBackground = null;
            bool? fFilled = null;
            uint? fillColor = null;
            uint? fillOpacity = null;
            foreach (var property in shapeInfo.Properties)
            {
                switch (property.Name)
                {
                    case "fBackground":
                        fBackground = OfficeOpenXml.Core.ST_OnOff.ParseBool(property.ValueText);
                        break;
                    case "fFilled":
                        fFilled = OfficeOpenXml.Core.ST_OnOff.ParseBool(property.ValueText);
                        break;
                    case "fillColor":
                        // uint.Parse throws on non-numeric or out-of-range text, and the exception
                        // propagates out of LoadBackground.
                        fillColor = uint.Parse(property.ValueText);
                        break;
                    case "fillOpacity":
                        fillOpacity = uint.Parse(property.ValueText);
                        break;
                }
            }
            // Both flags must be present and true; a missing flag is null, which also fails. For
            // example, fBackground true with no fFilled property returns here and leaves any
            // earlier color in place.
            if (fBackground != true || fFilled != true)
            {
                return;
            }

            System.Windows.Media.Color? color;
            byte? colorIndex;
            EscherSysIndex? escherSysIndex;
            short? systemColorIndex;
            // Splits the Escher fill value into a direct color, a color-table index or a system
            // color index; the branches below try them in that order.
            Synetors.Documents.Core.Utilities.DecodeEscherColor(fillColor, fillOpacity, out color, out colorIndex, out escherSysIndex, out systemColorIndex);

            if (color != null)
            {
                this._currentBackgroundColor = color;
            }
            else if (colorIndex != null)
            {
                // The index refers to the owner's color table in the order ColorTableInterpreter
                // appended its entries.
                this._currentBackgroundColor = this._owner.ColorTable[colorIndex.Value];
            }
            else
            {
                // Last fallback: the Escher system index is mapped to a system color type, then to
                // a color.
                this._currentBackgroundColor = ColorUtilities.ColorFromSystemColorType(RtfUtilities.ToSystemColorType(escherSysIndex.Value));
            }
        }
        #endregion // OnShapeLoaded

        #endregion // Methods
    }
}
