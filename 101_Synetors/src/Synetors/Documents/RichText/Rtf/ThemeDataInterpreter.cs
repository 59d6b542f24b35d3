/*
 * Collects the hex text of an RTF themedata group and loads it through RtfThemeDataDocumentManager
 * against the document's root node. Text chunks are concatenated while the group is read. When the
 * group closes, FinalizeThemeData decodes the hex into bytes, wraps them in a memory stream and
 * runs the manager's load synchronously. Any exception from decoding or loading is swallowed, so
 * it does not stop the rest of the document load. The collected text is cleared after each attempt
 * and in Initialize.
 */
namespace Synetors.Documents.RichText.Rtf
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Synetors.Documents.Core;
	using Synetors.Documents.OfficeOpenXml.Core;
	using Synetors.Documents.RichText.Docx;
	using Itenso.Rtf;

	#region ThemeDataInterpreter

	internal class ThemeDataInterpreter : InterpreterBase<ThemeDataInterpreter>
	{
		#region CreateGroupActionMap (static)

		private static Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> map = new Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>>();

			#region themedata
			map["themedata"] = delegate( ThemeDataInterpreter i, IRtfGroup g )
				{
					// Text accumulates into _themeData, and FinalizeThemeData runs just before the
					// group's scope is destroyed.
					i.VisitChildrenOfGroup( g,
						onAfterScopeCreated: null,
						onBeforeScopeDestroyed: i.FinalizeThemeData,
						onContentText: i.AppendThemeDataText,
						isEncounteringContentRegistered: false );
				};
			#endregion // themedata

			return map;
		}

		#endregion // CreateGroupActionMap (static)

		#region CreateTagActionMap (static)

		private static Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> CreateTagActionMap()
		{
			// Left empty, so tags inside themedata have no action.
			Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> map = new Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>>();

			return map;
		}

		#endregion // CreateTagActionMap (static)

		#region LoadThemeData (static)

		public static void LoadThemeData( RichTextDocumentInterpreter owner, IRtfGroup group )
		{
			GetInstance( ref _instance ).LoadGroup( owner, group );
		}

		#endregion // LoadThemeData (static)

		#region Base Class Overrides

		#region GroupActionMap

		protected override Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		#endregion // GroupActionMap

		#region Initialize

		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			// The instance is reused per thread, so text left over from an earlier load is dropped
			// here.
			this._themeData = null;

			base.Initialize( owner );
		}

		#endregion // Initialize

		#region OnUnsupportedContentDetected

		public override void OnUnsupportedContentDetected()
		{
			this._owner.OnUnsupportedContentDetected();
		}

		#endregion // OnUnsupportedContentDetected

		#region TagActionMap

		protected override Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // TagActionMap

		#endregion // Base Class Overrides

		#region AppendThemeDataText

		/// <summary>
		/// In C#, null + s gives s, so the first chunk needs no special case. For example, the
		/// chunks "0a" and "1b" become "0a1b".
		/// </summary>
		private void AppendThemeDataText( string s )
		{
			this._themeData += s;
		}

		#endregion // AppendThemeDataText

		#region FinalizeThemeData

		private void FinalizeThemeData()
		{
			// A themedata group with no text leaves _themeData null and loads nothing.
			if ( this._themeData == null )
				return;

			try
			{
				byte[] themeData = RtfUtilities.DecodeHexEncodedBytes( this._themeData );
				// The manager is disposed before the stream. With closeStreamOnDispose true the
				// manager may close the stream as well, and disposing a MemoryStream more than
				// once is allowed.
				using ( MemoryStream themeDataStream = new MemoryStream( themeData ) )
				{
					using ( OfficeDocumentManager manager = new RtfThemeDataDocumentManager( this._owner.RootNode, themeDataStream, closeStreamOnDispose: true, owner: this._owner ) )
					{
						// The work produced by Load() is executed synchronously, so loading
						// finishes before FinalizeThemeData returns.
						WorkItemScheduler.Synchronous().Execute( manager.Load() );
					}
				}
			}
			catch ( Exception )
			{
				// We don't need to do anything if there is a problem parsing the theme data.
			}

			// Cleared after success or a swallowed failure, so a later themedata group starts
			// empty.
			this._themeData = null;
		}

		#endregion // FinalizeThemeData

		#region Member Variables

		[ThreadStatic]
		private static ThemeDataInterpreter _instance;
		/// <summary>
		/// The accumulated hex text. Null means nothing has been collected yet.
		/// </summary>
		private string _themeData;

		#endregion // Member Variables

		#region Shared/Static Variables

		private static readonly Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		#endregion // Shared/Static Variables
	}

	#endregion // ThemeDataInterpreter
}
