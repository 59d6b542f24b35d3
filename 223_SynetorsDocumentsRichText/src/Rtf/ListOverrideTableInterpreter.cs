/*
 * Reads the list override table of an RTF document into RichTextList objects and links each one to
 * a list template read earlier. LoadListOverrideTable takes a per-thread interpreter and loads the
 * group. The static group and tag maps send each group or control word to a handler. The handlers
 * share the current list wrapper and the current level override, which are created lazily and
 * reset when their group completes. Override numbers are recorded in the owner's ListWrappersById,
 * so paragraph styles waiting on a number can be given the list's Id once the table is done.
 */
namespace Synetors.Documents.RichText.Rtf
{
    using System;
    using System.Collections.Generic;
    using Itenso.Rtf;
    using Itenso.Rtf.Experimental;
    using Synetors.Documents.RichText.Serialization;

    internal class ListOverrideTableInterpreter : InterpreterBase<ListOverrideTableInterpreter>
    {

        #region Data Members

        /// <summary>
        /// One interpreter per thread is handed out by GetInstance and reused, so the per-load
        /// fields below must be reset in Initialize before each load.
        /// </summary>
        [ThreadStatic]
        private static ListOverrideTableInterpreter _instance;

        private static readonly Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

        /// <summary>
        /// True while the current list's Id holds the number from the ls tag; IGStyleId text then
        /// replaces that number instead of being appended to it.
        /// </summary>
        private bool _currentListIdIsFromInt;
        /// <summary>
        /// The level override being filled. It is created on demand and cleared by
        /// OnListLevelOverrideLoaded, so each lfolevel group gets its own.
        /// </summary>
        private ListLevelOverride _currentListLevelOverride;
        /// <summary>
        /// Set by listoverridestartat and read and cleared in OnListLevelOverrideLoaded.
        /// </summary>
        private bool _currentListLevelOverrideHasStartOverride;
        private ListWrapper _currentListWrapper;

        #endregion Data Members

        #region Constructors

        public ListOverrideTableInterpreter()
        {
        }

        #endregion Constructors

        #region Base class overrides

        protected override Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>> GroupActionMap
        {
            get { return _groupActionMap; }
        }

        protected override void Initialize( RichTextDocumentInterpreter owner )
        {
            // Clears state left by a previous load on this thread before the base setup runs.
            _currentListIdIsFromInt = false;
            _currentListLevelOverride = null;
            _currentListLevelOverrideHasStartOverride = false;
            _currentListWrapper = null;

            base.Initialize( owner );
        }

        public override void OnUnsupportedContentDetected()
        {
            _owner.OnUnsupportedContentDetected();
        }

        protected override Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> TagActionMap
        {
            get { return _tagActionMap; }
        }

        #endregion Base class overrides

        #region Static Methods

        private static Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            // listlevel loads a definition into the current override, using the override's Level
            // as the index. The lfolevel and listoverride groups are given an initializer and a
            // completion handler. listoverridetable only gets a completion handler, which resolves
            // pending paragraph styles.
            return new Dictionary<String, Action<ListOverrideTableInterpreter, IRtfGroup>>
            {
                { "IGStyleId", delegate( ListOverrideTableInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, null, null, i.AppendIGStyleId, false ); } },
                { "listlevel", delegate( ListOverrideTableInterpreter i, IRtfGroup g ) { ListLevelInterpreter.LoadListLevel( i._owner, g, i.GetCurrentListLevelOverrideAllocated().Level, delegate( ListLevelDefinition l ) { i.GetCurrentListLevelOverrideAllocated().LevelDefinition = l; } ); } },
                { "lfolevel", delegate( ListOverrideTableInterpreter i, IRtfGroup g )
                {
                    // Each lfolevel adds a new override to the list, so its Level is its position
                    // in LevelOverrides: the first gets 0, the third gets 2.
                    i.VisitChildrenOfGroup(g, i.InitializeCurrentListLevelOverride, i.OnListLevelOverrideLoaded, null, true);
                } },
                { "listoverride", delegate( ListOverrideTableInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, i.InitializeCurrentListWrapper, i.OnListOverrideLoaded, null, true ); } },
                { "listoverridetable", delegate( ListOverrideTableInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, null, i.OnListOverrideTableLoaded, null, true ); } },
            };
        }

        private static Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> CreateTagActionMap()
        {
            Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> tagActions = new Dictionary<String, Action<ListOverrideTableInterpreter, IRtfTag>>();
            tagActions["listid"] = delegate( ListOverrideTableInterpreter i, IRtfTag t ) { i.SetListId( t.ValueAsNumber ); };
            // The ls number is what paragraph styles refer to; it is registered in the owner's
            // ListWrappersById.
            tagActions["ls"] = delegate( ListOverrideTableInterpreter i, IRtfTag t ) { i.SetListOverrideId( t.ValueAsNumber ); };
            tagActions["listoverridestartat"] = delegate( ListOverrideTableInterpreter i, IRtfTag t ) { i._currentListLevelOverrideHasStartOverride = true; };
            // A levelstartat value can be overwritten in OnListLevelOverrideLoaded when
            // listoverridestartat was also seen in the same lfolevel.
            tagActions["levelstartat"] = delegate( ListOverrideTableInterpreter i, IRtfTag t ) { i.GetCurrentListLevelOverrideAllocated().StartOverride = t.ValueAsNumber; };
            // listoverridecount and listoverrideformat are matched by an empty action, so they
            // change nothing.
            Action<ListOverrideTableInterpreter, IRtfTag> actionIgnore = delegate( ListOverrideTableInterpreter i, IRtfTag t ) {  };
            tagActions["listoverridecount"] = actionIgnore;
            tagActions["listoverrideformat"] = actionIgnore;
            return tagActions;
        }

        #endregion Static Methods

        #region Methods

        #region Public Methods

        public static void LoadListOverrideTable( RichTextDocumentInterpreter owner, IRtfGroup group )
        {
            ListOverrideTableInterpreter instance = InterpreterBase<ListOverrideTableInterpreter>.GetInstance( ref _instance );
            instance.LoadGroup( owner, group );
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Text of an IGStyleId group becomes the list's Id. Example: after ls 3 the Id is "3".
        /// IGStyleId text "ab" clears it and gives "ab", and a further chunk "c" gives "abc"
        /// because the flag is now false. Text arriving with no current list is dropped.
        /// </summary>
        private void AppendIGStyleId( string id )
        {
            if ( _currentListWrapper != null )
            {
                if ( _currentListIdIsFromInt )
                {
                    _currentListWrapper.List.Id = null;
                    _currentListIdIsFromInt = false;
                }
                _currentListWrapper.List.Id += id;
            }
        }

        private ListLevelOverride GetCurrentListLevelOverrideAllocated()
        {
            if ( null == _currentListLevelOverride )
            {
                InitializeCurrentListLevelOverride();
            }
            return _currentListLevelOverride;
        }

        private ListWrapper GetCurrentListWrapperAllocated()
        {
            if ( null == _currentListWrapper )
            {
                InitializeCurrentListWrapper();
            }
            return _currentListWrapper;
        }

        /// <summary>
        /// Makes sure a list wrapper exists, then appends the new override, so its Level equals the
        /// override count before the add.
        /// </summary>
        private void InitializeCurrentListLevelOverride()
        {
            _currentListLevelOverride = new ListLevelOverride();
            RichTextList list = this.GetCurrentListWrapperAllocated().List;
            _currentListLevelOverride.Level = list.LevelOverrides.Count;

            list.LevelOverrides.Add( _currentListLevelOverride );
        }

        private void InitializeCurrentListWrapper()
        {
            _currentListWrapper = ListWrapper.CreateForLoading( new RichTextList() );
        }

        /// <summary>
        /// When listoverridestartat was seen and a listlevel definition was loaded, StartOverride
        /// takes that definition's Start, overwriting any levelstartat value. The override and the
        /// flag are cleared in every case, so the next lfolevel starts fresh.
        /// </summary>
        private void OnListLevelOverrideLoaded()
        {
            if ( null != _currentListLevelOverride )
            {
                if ( null != _currentListLevelOverride.LevelDefinition && _currentListLevelOverrideHasStartOverride )
                {
                    _currentListLevelOverride.StartOverride = _currentListLevelOverride.LevelDefinition.Start;
                }
            }
            _currentListLevelOverride = null;
            _currentListLevelOverrideHasStartOverride = false;
        }

        /// <summary>
        /// A list whose template carries a StyleLink is not added to RootNode.Lists;
        /// ListTableInterpreter sets that link when it builds a list style from the template. Any
        /// other list is added. The state is then reset for the next listoverride.
        /// </summary>
        private void OnListOverrideLoaded()
        {
            if ( null == _currentListWrapper )
            {
                return;
            }
            if ( _currentListWrapper.ListTemplateWrapper.StyleLink == null )
            {
                _owner.RootNode.Lists.Add( _currentListWrapper.List );
            }
            _currentListWrapper = null;
            _currentListIdIsFromInt = false;
        }

        /// <summary>
        /// Resolves paragraph styles whose list numbers were seen before this table was read. A
        /// number with no matching override is skipped, and the pending entries are cleared.
        /// </summary>
        private void OnListOverrideTableLoaded()
        {
            if ( _owner.ListOverrideIdsPendingDefinitions.Count == 0 )
            {
                return;
            }
            foreach ( KeyValuePair<ParagraphStyle, int> kvp in _owner.ListOverrideIdsPendingDefinitions )
            {
                ParagraphStyle style = kvp.Key;
                int listNumId = kvp.Value;
                ListWrapper template;
                // ListWrappersById is filled by SetListOverrideId. The Id copied below may be
                // IGStyleId text rather than the number.
                if ( ! _owner.ListWrappersById.TryGetValue( listNumId, out template ) )
                {
                    continue;
                }
                SerializationUtilities.GetParagraphSettingsAllocated( style ).ListId = template.List.Id;
            }
            // Cleared only after the loop, since changing the dictionary during enumeration would
            // throw.
            _owner.ListOverrideIdsPendingDefinitions.Clear();
        }

        /// <summary>
        /// A wrapper is allocated even when the id has no known template, but in that case nothing
        /// is linked to it.
        /// </summary>
        private void SetListId( int id )
        {
            ListWrapper list = GetCurrentListWrapperAllocated();
            ListTemplateWrapper template;
            if ( ! _owner.ListTemplateWrappersById.TryGetValue( id, out template ) )
            {
                return;
            }
            _owner.StyleTable.VerifyStyleLinks();

            list.ListTemplateWrapper = template;
            // A template tied to a list style is referenced through ListStyleId, and its Template
            // is not copied. Otherwise the list points at the template directly.
            if ( null != template.NumStyleLink )
            {
                list.List.ListStyleId = template.NumStyleLink; // the style links are going to be correctly verified by this point
                return;
            }
            list.List.Template = template.ListTemplate;
        }

        /// <summary>
        /// Registering by number overwrites any earlier list with the same ls value.
        /// </summary>
        private void SetListOverrideId( int id )
        {
            ListWrapper list = GetCurrentListWrapperAllocated();
            list.NumId = id;
            list.List.Id = id.ToString();
            _currentListIdIsFromInt = true;
            _owner.ListWrappersById [ id ] = list;
        }

        #endregion Private Methods

        #endregion Methods
    }
}
