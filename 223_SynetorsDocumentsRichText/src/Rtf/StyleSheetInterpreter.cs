/*
 * Walks the RTF stylesheet group and hands each style definition inside it to StyleInterpreter.
 * The "stylesheet" group only visits its children, and each "s", "cs" or "ts" group becomes a
 * separate StyleInterpreter load with the same owner. Any other destination found here is loaded
 * as paragraph style 0, so every group counts as handled.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	#region StyleSheetInterpreter

	/// <summary>
	/// Holds no state beyond what the base class keeps, so its tag map is empty and Initialize only
	/// defers to the base.
	/// </summary>
	internal class StyleSheetInterpreter : InterpreterBase<StyleSheetInterpreter>
    {
		#region Member Variables

			/// <summary>
			/// One instance per thread, separate from StyleInterpreter's own per-thread instance.
			/// </summary>
			[ThreadStatic()]
			private static StyleSheetInterpreter _instance = null;
			private static readonly Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
			private static readonly Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		#endregion // Member Variables

		#region Constructor

		public StyleSheetInterpreter( )
		{
		}

		#endregion // Constructor

		#region Methods

			#region Public Methods

				#region LoadStyleSheet

				public static void LoadStyleSheet( RichTextDocumentInterpreter owner, IRtfGroup group )
				{
					StyleSheetInterpreter interpreter = GetInstance(ref _instance);
					interpreter.LoadGroup(owner, group);
				}

				#endregion // LoadStyleSheet

			#endregion // Public Methods

            #region Protected Overrides

                #region DispatchGroupAction

                // See comment in StyleInterpreter.LoadParagraphStyleWithId0
                //
                protected override bool DispatchGroupAction(IRtfGroup group, string destination)
                {
                    // Known destinations run their mapped action; anything else falls through to
                    // the style 0 load below.
                    if (base.DispatchGroupAction(group, destination))
                        return true;

                    StyleInterpreter.LoadParagraphStyleWithId0(this._owner, group);
                    // Returns true after the fallback as well, so the caller always sees the group
                    // as handled.
                    return true;
                }
                #endregion // DispatchGroupAction

                #region OnUnsupportedContentDetected

				public override void OnUnsupportedContentDetected()
				{
                    this._owner.OnUnsupportedContentDetected();
				}

				#endregion // OnUnsupportedContentDetected

			#endregion // Protected Overrides

			#region Private Methods

				#region CreateGroupActionMap

				private static Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> CreateGroupActionMap()
				{
					Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> map = new Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>>();

					// The stylesheet group has no init, finalize or text callback; only its child
					// groups are dispatched.
					map[ "stylesheet"] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, null, true );
					// Each style group is loaded in full by StyleInterpreter, which adds the
					// finished style to the owner's root.
					map[ "s"         ] = ( i, g ) => StyleInterpreter.LoadStyle( i._owner, g );
					map[ "cs"        ] = ( i, g ) => StyleInterpreter.LoadStyle( i._owner, g );
					map[ "ts"        ] = ( i, g ) => StyleInterpreter.LoadStyle( i._owner, g );

					return map;
				}

				#endregion  // CreateGroupActionMap

				#region CreateTagActionMap

				private static Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> CreateTagActionMap()
				{
					// Empty: control words placed directly in the stylesheet group have no action
					// here.
					Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> map = new Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>>();

					return map;
				}

				#endregion  // CreateTagActionMap

			#endregion // Private Methods

		#endregion // Methods

        #region Properties

			#region Public Properties

				#region GroupActionMap

				protected override Dictionary<string, Action<StyleSheetInterpreter, IRtfGroup>> GroupActionMap
				{
					get { return _groupActionMap; }
				}

				#endregion // GroupActionMap

				#region TagActionMap

				protected override Dictionary<string, Action<StyleSheetInterpreter, IRtfTag>> TagActionMap
				{
					get { return _tagActionMap; }
				}

				#endregion // TagActionMap

			#endregion // Public Properties

		#endregion // Properties

        #region Base class overrides

			#region Initialize

			protected override void Initialize(RichTextDocumentInterpreter owner)
			{
				base.Initialize(owner);
			}

			#endregion // Initialize

		#endregion // Base class overrides
	}

	#endregion // StyleSheetInterpreter
}
