/*
 * Walks the RTF stylesheet group and passes each style definition inside it to StyleInterpreter.
 * Groups named cs, ts or s go to LoadStyle, and any other child group is loaded as paragraph style
 * 0. Tags placed directly in the stylesheet have no actions. Each thread reuses one instance, held
 * in _instance.
 */
namespace Synetors.Documents.RichText.Rtf
{
	using System;
	using System.Collections.Generic;
	using Itenso.Rtf;

	#region StyleSheetInterpreter

	internal class StyleSheetInterpreter : InterpreterBase<StyleSheetInterpreter>
	{
		#region CreateGroupActionMap (static)

		private static Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> map = new Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>>();

			#region stylesheet
			map["stylesheet"] = delegate( StyleSheetInterpreter i, IRtfGroup g )
				{
					// There is no text handler and no scope-end hook, so the stylesheet only
					// routes its child groups to the actions below.
					i.VisitChildrenOfGroup( g,
						onAfterScopeCreated: null,
						onBeforeScopeDestroyed: null,
						onContentText: null, 
						isEncounteringContentRegistered: true );
				};
			#endregion // stylesheet

			#region cs, ts, s
			map["cs"] =
				map["ts"] =
				map["s"] = delegate( StyleSheetInterpreter i, IRtfGroup g )
				{
					// Each style group is read by StyleInterpreter's own per-thread instance,
					// which is separate from this interpreter's state.
					StyleInterpreter.LoadStyle( i._owner, g );
				};
			#endregion // cs, ts, s

			return map;
		}

		#endregion // CreateGroupActionMap (static)

		#region CreateTagActionMap (static)

		private static Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> CreateTagActionMap()
		{
			// Left empty, so tags at stylesheet level have no action.
			Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> map = new Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>>();

			return map;
		}

		#endregion // CreateTagActionMap (static)

		#region LoadStyleSheet (static)

		public static void LoadStyleSheet( RichTextDocumentInterpreter owner, IRtfGroup group )
		{
			GetInstance( ref _instance ).LoadGroup( owner, group );
		}

		#endregion // LoadStyleSheet (static)

		#region Base Class Overrides

		#region DispatchGroupAction

		protected override bool DispatchGroupAction( IRtfGroup group, string destination )
		{
			// Whatever the base dispatch decides, this override returns true, so every child group
			// of the stylesheet is treated as handled.
			if ( base.DispatchGroupAction( group, destination ) )
				return true;

			// Any other group is loaded as a paragraph style with an id of 0.
			StyleInterpreter.LoadParagraphStyleWithId0( this._owner, group );
			return true;
		}

		#endregion // DispatchGroupAction

		#region GroupActionMap

		protected override Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		#endregion // GroupActionMap

		#region Initialize

		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			base.Initialize( owner );
		}

		#endregion // Initialize

		#region TagActionMap

		protected override Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // TagActionMap
		#endregion // Base Class Overrides

		#region OnUnsupportedContentDetected

		public override void OnUnsupportedContentDetected()
		{
			this._owner.OnUnsupportedContentDetected();
		}

		#endregion // OnUnsupportedContentDetected

		#region Member Variables

		/// <summary>
		/// This thread's reused instance, handed out by GetInstance.
		/// </summary>
		[ThreadStatic]
		private static StyleSheetInterpreter _instance;

		#endregion // Member Variables

		#region Shared/Static Variables

		/// <summary>
		/// Built once when the type is initialized and only read afterwards.
		/// </summary>
		private static readonly Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		#endregion // Shared/Static Variables
	}

	#endregion // StyleSheetInterpreter
}
