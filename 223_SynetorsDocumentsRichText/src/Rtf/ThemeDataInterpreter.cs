/*
 * Collects the text of an RTF themedata group, which holds a hex-encoded file, and loads that file
 * into the document's root node. Group text is appended to one string while the group is visited.
 * The finalize callback then decodes the text to bytes, wraps them in a memory stream and executes
 * a theme data document manager's Load through the scheduler. Decoding or loading failures are
 * ignored, and the string is cleared afterwards either way.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	#region ThemeDataInterpreter

    internal class ThemeDataInterpreter : InterpreterBase<ThemeDataInterpreter>
    {
		#region Member Variables

			/// <summary>
			/// One reusable instance per thread; _themeData is the only per-load state.
			/// </summary>
			[ThreadStatic()]
			private static ThemeDataInterpreter _instance = null;
			private static readonly Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
			private static readonly Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

            // Since the RTF contains a hex encoded byte array we are only going to store the file as a hex encoded string.
            //
            private string _themeData;

		#endregion // Member Variables

		#region Constructor

		public ThemeDataInterpreter( )
		{
		}

		#endregion // Constructor

		#region Methods

			#region Public Methods

				#region LoadThemeData

				/// <summary>
				/// Entry point for the themedata group.
				/// </summary>
				public static void LoadThemeData( RichTextDocumentInterpreter owner, IRtfGroup group )
				{
					ThemeDataInterpreter interpreter = GetInstance(ref _instance);
					interpreter.LoadGroup(owner, group);
				}

				#endregion // LoadThemeData

			#endregion // Public Methods

            #region Protected Overrides

				#region OnUnsupportedContentDetected

				public override void OnUnsupportedContentDetected()
				{
                    this._owner.OnUnsupportedContentDetected();
				}

				#endregion // OnUnsupportedContentDetected

			#endregion // Protected Overrides

			#region Private Methods

				#region CreateGroupActionMap

				private static Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> CreateGroupActionMap()
				{
					Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> map = new Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>>();

                    // Text chunks go to AppendThemeDataText, and FinalizeThemeData runs after the
                    // children have been visited.
                    map["themedata"] = (i, g) => i.VisitChildrenOfGroup(g, null, i.FinalizeThemeData, i.AppendThemeDataText, false);

					return map;
				}

				#endregion  // CreateGroupActionMap

				#region CreateTagActionMap

				private static Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> CreateTagActionMap()
				{
					Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> map = new Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>>();

                    // No content should be here so don't throw the warning.
                    //

					return map;
				}

				#endregion  // CreateTagActionMap

                // There is only one theme data file so its text is simply concatenated.
                //
                #region AppendThemeDataText
                
                private void AppendThemeDataText(string s)
                {
                    // The first append works from null because C# string concatenation treats null
                    // as empty; for example, "ab" then "cd" gives "abcd".
                    _themeData += s;
                }
                #endregion // AppendThemeDataText

                #region FinalizeThemeData

                private void FinalizeThemeData()
                {
                    // No text was collected, so there is nothing to decode or load.
                    if (_themeData == null)
                        return;

                    try
                    {
                        // Decoding happens inside the try, so malformed hex is ignored like a load
                        // failure.
                        byte[] fileContent = RtfUtilities.DecodeHexEncodedBytes(_themeData);

                        // The manager reads from an in-memory stream over the decoded bytes; both
                        // are disposed when their using blocks end.
                        using (System.IO.MemoryStream fileStream = new System.IO.MemoryStream(fileContent))
                        {
                            using (Docx.RtfThemeDataDocumentManager manager = new Docx.RtfThemeDataDocumentManager(this._owner.RootNode, fileStream, true, this._owner))
                            {
                                // The manager's load work is executed through
                                // WorkItemScheduler.Synchronous() before the manager is disposed.
                                Synetors.Documents.Core.WorkItemScheduler.Synchronous().Execute(manager.Load());
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // If the content can't be loaded there is little we should do.
                    }

                    // Cleared outside the try, so a failed load leaves no text to be prepended to
                    // the next themedata group.
                    _themeData = null;
                }

                #endregion // FinalizeThemeData

			#endregion // Private Methods

		#endregion // Methods

        #region Properties

			#region Public Properties

				#region GroupActionMap

				/// <summary>
				/// The shared static maps are returned to the base class for dispatch.
				/// </summary>
				protected override Dictionary<string, Action<ThemeDataInterpreter, IRtfGroup>> GroupActionMap
				{
					get { return _groupActionMap; }
				}

				#endregion // GroupActionMap

				#region TagActionMap

				protected override Dictionary<string, Action<ThemeDataInterpreter, IRtfTag>> TagActionMap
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
                // Leftover text is cleared before base setup because the per-thread instance is
                // reused.
                _themeData = null;
				base.Initialize(owner);
			}

			#endregion // Initialize

		#endregion // Base class overrides
	}

	#endregion // ThemeDataInterpreter
}
