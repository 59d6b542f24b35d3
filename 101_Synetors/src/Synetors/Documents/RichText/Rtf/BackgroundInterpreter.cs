/*
 * Extracts a document background color from an RTF group. LoadBackground takes a per-thread
 * interpreter, initializes it and visits the group. A "background" group has its children visited,
 * and each "shp" group goes to ShapeInterpreter.LoadShape, which reports the parsed shape back
 * through OnShapeLoaded. That callback may set _currentBackgroundColor. Once the visit returns,
 * the final value, null if no shape qualified, is passed to the caller's callback, and then the
 * instance is cleaned up.
 */
namespace Synetors.Documents.RichText.Rtf
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
    using Synetors.Documents.Core;

	internal class BackgroundInterpreter : InterpreterBase<BackgroundInterpreter>
	{
        #region Member Variables

        /// <summary>
        /// One reusable instance per thread; GetInstance returns a fresh interpreter instead when
        /// this one is already in use by an enclosing load.
        /// </summary>
        [ThreadStatic]
		private static BackgroundInterpreter _instance;

		/// <summary>
		/// Static and shared by every instance; the base constructor picks it up through the
		/// GroupActionMap property.
		/// </summary>
		private static readonly Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfGroup>> _groupActionMap = CreateGroupActionMap();

		/// <summary>
		/// Left empty, so the base dispatcher reports every tag other than "*" whose name is
		/// neither "background" nor "shp" through OnUnsupportedContentDetected.
		/// </summary>
		private static readonly Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfTag>> _tagActionMap = CreateTagActionMap();

		/// <summary>
		/// Result of the current visit; when several qualifying shapes are loaded, the last one
		/// wins.
		/// </summary>
		private ColorInfo _currentBackgroundColor;

        #endregion // Member Variables

		#region Properties

		#region Protected properties

		#region GroupActionMap

		protected override Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}
		#endregion // GroupActionMap

		#region TagActionMap

		protected override Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // TagActionMap

		#endregion // Protected properties

		#endregion // Properties

		#region Methods

		#region Private methods

		private static Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfGroup>> map = new Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfGroup>>();

			map["background"] = (i, g) => { i.VisitChildrenOfGroup(g); };
			// Shape parsing happens in ShapeInterpreter; only the finished ShapeInfo comes back
			// here through OnShapeLoaded.
			map["shp"] = (i, g) => ShapeInterpreter.LoadShape(i._owner, g, i.OnShapeLoaded); 

			return map;
		}

		private static Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfTag>> map = new Dictionary<string, Action<BackgroundInterpreter, Itenso.Rtf.IRtfTag>>();

			return map;
		}

		/// <summary>
		/// Loads the background color from the specified group.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="group"></param>
		/// <param name="completedCallback"></param>
		public static void LoadBackground( RichTextDocumentInterpreter owner, Itenso.Rtf.IRtfGroup group, Action<ColorInfo> completedCallback )
		{
			BackgroundInterpreter interpreter = GetInstance( ref _instance );

			try
			{
				interpreter.Initialize( owner );

				interpreter.VisitGroup( group );

				// Runs only if the visit completes without throwing; the finally block still
				// releases the instance either way.
				completedCallback(interpreter._currentBackgroundColor);
			}
			finally
			{
				interpreter.Cleanup();
			}
		}
		#endregion // Private methods

		#region IBackgroundInterpreter

        /// <summary>
        /// Initialize the interpreter for a background
        /// </summary>
        /// <param name="owner"></param>
		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			// Clears the previous result so a reused thread-static instance cannot hand an earlier
			// load's color to this caller.
			_currentBackgroundColor = null;

			base.Initialize( owner);
		}

        #endregion // IBackgroundInterpreter

        #region IUnsupportedContentNotifier

        /// <summary>
        /// Called when unsupported RTF content is detected
        /// </summary>
        public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		#endregion // IUnsupportedContentNotifier

        #region IShapeInterpreter
			
		private void OnShapeLoaded(ShapeInfo shapeInfo)
		{
			bool? fBackground = null;
			bool? fFilled = null;
			uint? fillColor = null;
			uint? fillOpacity = null;
			// Collects four properties by name and ignores all others; a repeated name overwrites
			// the earlier value.
			foreach ( ShapeProperty property in shapeInfo.Properties )
			{
				switch ( property.Name )
				{
				case "fBackground":
					fBackground = (bool)Synetors.Documents.OfficeOpenXml.Core.ST_OnOff.Parse(property.ValueText);
					break;
				case "fFilled":
					fFilled = (bool)Synetors.Documents.OfficeOpenXml.Core.ST_OnOff.Parse(property.ValueText);
					break;
				case "fillColor":
					fillColor = uint.Parse( property.ValueText );
					break;
				case "fillOpacity":
					fillOpacity = uint.Parse( property.ValueText );
					break;
				}
			}

			// Only a shape that is both flagged as background and filled sets the color; a flag
			// that was never given stays null and fails this test.
			if ( fBackground == true && fFilled == true )
			{
				System.Windows.Media.Color? color;
				byte? index;
				Synetors.Documents.Core.EscherSysIndex? systemColorIndex;
				short? opacity;

				Synetors.Documents.Core.Utilities.DecodeEscherColor(fillColor, fillOpacity, out color, out index, out systemColorIndex, out opacity);
				// Preference order: an explicit color first, then an index into the owner's RTF
				// color table, then a system color index mapped through RtfUtilities.
				if ( color != null )
					this._currentBackgroundColor = color;
				else if (index != null)
					this._currentBackgroundColor = _owner.ColorTable[(int)index.Value];
				else
					this._currentBackgroundColor = ColorUtilities.ColorFromSystemColorType( RtfUtilities.ToSystemColorType( systemColorIndex.Value ) );
			}
		}
		#endregion // IShapeInterpreter

        #endregion // Methods
	}
}
