/*
 * Reads the RTF list table into ListTemplate objects, stored by list id in the owner's
 * ListTemplateWrappersById, and builds a ListStyle when a list carries a style name or style tags.
 * A per-thread instance sends groups and control words through static maps. The current template
 * wrapper and the style builder are the shared state. The style is made from the current template,
 * and the two point at each other through Template and StyleLink. Once the whole table is read,
 * numeric liststyleid links are converted to style ids.
 */
namespace Synetors.Documents.RichText.Rtf
{
    using System;
    using System.Collections.Generic;
    using Itenso.Rtf;
    using Itenso.Rtf.Experimental;
    using Synetors.Documents.RichText.Serialization;
using System.Linq;

    internal class ListTableInterpreter : InterpreterBase<ListTableInterpreter>, IStyleInterpreter
    {
        #region Data Members

        [ThreadStatic]
        private static ListTableInterpreter _instance;

        private static readonly Dictionary<string, Action<ListTableInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<ListTableInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

        private ListTemplateWrapper _currentListTemplateWrapper;
        /// <summary>
        /// Builder for the current list's style; null while the list has no style data.
        /// </summary>
        private StyleBuilder _currentListStyleConstructionInfo;

        #endregion Data Members

        #region Constructors

        public ListTableInterpreter()
        {
        }

        #endregion Constructors

        #region IStyleInterpreter Members

        /// <summary>
        /// Style tags registered by StyleHandler reach the style through this, so the first such
        /// tag creates the list style from the current template.
        /// </summary>
        RichTextStyleBase IStyleInterpreter.GetCurrentStyleAllocated()
        {
            if ( null == _currentListStyleConstructionInfo )
            {
                InitializeListStyleFromListTemplate();
            }
            return _currentListStyleConstructionInfo.Style;
        }

        StyleTable IStyleInterpreter.StyleTable { get { return _owner.StyleTable; } }

        #endregion

        #region Base class overrides

        protected override Dictionary<string, Action<ListTableInterpreter, IRtfGroup>> GroupActionMap
        {
            get { return _groupActionMap; }
        }

        protected override void Initialize( RichTextDocumentInterpreter owner )
        {
            _currentListTemplateWrapper = null;
            _currentListStyleConstructionInfo = null;

            base.Initialize( owner );
        }

        public override void OnUnsupportedContentDetected()
        {
            _owner.OnUnsupportedContentDetected();
        }

        protected override Dictionary<string, Action<ListTableInterpreter, IRtfTag>> TagActionMap
        {
            get { return _tagActionMap; }
        }

        #endregion Base class overrides

        #region Static Methods

        private static Dictionary<string, Action<ListTableInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            // listlevel adds each definition at index LevelDefinitions.Count, so levels are
            // numbered 0, 1, 2 in the order they are read. liststylename makes sure a style exists
            // before its text is appended to the style name.
            return new Dictionary<String, Action<ListTableInterpreter, IRtfGroup>>
            {
                { "listtable", delegate( ListTableInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, null, i.OnListTableLoaded, null, true ); } },
                { "listlevel", delegate( ListTableInterpreter i, IRtfGroup g ) { ListLevelInterpreter.LoadListLevel( i._owner, g, i.GetCurrentListTemplateWrapperAllocated().ListTemplate.LevelDefinitions.Count, delegate( ListLevelDefinition l ) { i.GetCurrentListTemplateWrapperAllocated().ListTemplate.LevelDefinitions.Add( l ); } ); } },
                { "IGStyleId", delegate( ListTableInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, null, null, i.AppendIGStyleId, false ); } },
                { "list", delegate( ListTableInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, null, i.OnListLoaded, null, true ); } },
                { "liststylename", delegate( ListTableInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, delegate { if ( null == i._currentListStyleConstructionInfo ) { i.InitializeListStyleFromListTemplate(); } }, null, i.AppendCurrentStyleName, true ); } },
            };
        }

        private static Dictionary<string, Action<ListTableInterpreter, IRtfTag>> CreateTagActionMap()
        {
            Dictionary<string, Action<ListTableInterpreter, IRtfTag>> tagActions = new Dictionary<String, Action<ListTableInterpreter, IRtfTag>>();
            // Registered first, so the entries assigned below win on any shared key.
            StyleHandler.RegisterTagActions<ListTableInterpreter>( tagActions );
            // Each list tag starts a new template wrapper, replacing any previous one.
            tagActions["list"] = delegate( ListTableInterpreter i, IRtfTag t ) { i.InitializeCurrentListTemplateWrapper(); };
            tagActions["listhybrid"] = delegate( ListTableInterpreter i, IRtfTag t ) { /* we don't preserve the list type */ };
            tagActions["listid"] = delegate( ListTableInterpreter i, IRtfTag t ) { i.SetListId( t.ValueAsNumber ); };
            tagActions["listsimple"] = delegate( ListTableInterpreter i, IRtfTag t ) { /* we don't preserve the list type */ };
            // The raw text is kept until OnListTableLoaded converts it.
            tagActions["liststyleid"] = delegate( ListTableInterpreter i, IRtfTag t ) { i.GetCurrentListTemplateWrapperAllocated().NumStyleLink = t.ValueAsText; };
            return tagActions;
        }

        #endregion Static Methods

        #region Methods

        #region Public Methods

        public static void LoadListTable( RichTextDocumentInterpreter owner, IRtfGroup group )
        {
            ListTableInterpreter instance = InterpreterBase<ListTableInterpreter>.GetInstance( ref _instance );
            instance.LoadGroup( owner, group );
        }

        #endregion Public Methods

        #region Private Methods

        private void AppendCurrentStyleName(string name)
        {
            if (_currentListStyleConstructionInfo != null)
                _currentListStyleConstructionInfo.AppendStyleName(name);
        }

        /// <summary>
        /// IGStyleId text counts only while a list style is being built. The same text goes both to
        /// the style and onto the template's StyleLink.
        /// </summary>
        private void AppendIGStyleId( string id )
        {
            if ( null != _currentListStyleConstructionInfo )
            {
                _currentListStyleConstructionInfo.AppendIGStyleId( id );
                if ( null != this._currentListTemplateWrapper )
                {
                    this._currentListTemplateWrapper.StyleLink += id;
                }
            }
        }

        private ListTemplateWrapper GetCurrentListTemplateWrapperAllocated()
        {
            if ( null == _currentListTemplateWrapper )
            {
                InitializeCurrentListTemplateWrapper();
            }
            return _currentListTemplateWrapper;
        }

        private void InitializeCurrentListTemplateWrapper()
        {
            _currentListTemplateWrapper = new ListTemplateWrapper( new ListTemplate() );
        }

        /// <summary>
        /// The style is created with the template's AbstractNumId as it stands when the first style
        /// tag or liststylename arrives. The template and the style are then linked both ways. The
        /// StyleLink set here is what makes ListOverrideTableInterpreter leave such lists out of
        /// RootNode.Lists.
        /// </summary>
        private void InitializeListStyleFromListTemplate()
        {
            ListTemplateWrapper l = this.GetCurrentListTemplateWrapperAllocated();

            _currentListStyleConstructionInfo = StyleBuilder.Create<ListStyle>( _owner.StyleTable, this.GetCurrentListTemplateWrapperAllocated().AbstractNumId );
            
            ListStyle currentListStyle = (ListStyle)_currentListStyleConstructionInfo.Style;
            currentListStyle.Template = l.ListTemplate;
            
            l.StyleLink = currentListStyle.Id;
        }

        /// <summary>
        /// A list group with no current template returns early and leaves any style builder
        /// untouched. Otherwise the template is released, and a pending style is added and
        /// finalized.
        /// </summary>
        private void OnListLoaded()
        {
            if ( null == _currentListTemplateWrapper )
            {
                return;
            }
            _currentListTemplateWrapper = null;
            if ( null != _currentListStyleConstructionInfo )
            {
                OnStyleLoaded();
            }
        }

        /// <summary>
        /// Example: a NumStyleLink of "12" becomes the id returned by
        /// GetStyleId&lt;ListStyle&gt;(12), and text that is not an invariant integer becomes null.
        /// ListOverrideTableInterpreter.SetListId copies the resulting value into a list's
        /// ListStyleId.
        /// </summary>
        private void OnListTableLoaded()
        {
            foreach ( ListTemplateWrapper template in _owner.ListTemplateWrappersById.Values )
            {
                if ( null != template.NumStyleLink )
                {
                    int numStyleLink;
                    if ( ! Int32.TryParse( template.NumStyleLink, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out numStyleLink ) )
                    {
                        template.NumStyleLink = null;
                    }
                    else
                    {
                        template.NumStyleLink = _owner.StyleTable.GetStyleId<ListStyle>( numStyleLink );
                    }
                }
            }
        }

        private void OnStyleLoaded()
        {
            if ( null == _currentListStyleConstructionInfo )
            {
                return;
            }
            // The style is added to the root before FinalizeCurrentStyle runs over the entire
            // table area. The builder is then released, so the next list starts without one.
            _owner.RootNode.Styles.Add( this._currentListStyleConstructionInfo.Style );
            _currentListStyleConstructionInfo.FinalizeCurrentStyle( this, TableArea.EntireTable );
            _currentListStyleConstructionInfo = null;
        }

        /// <summary>
        /// A listid seen before any list tag is ignored. A repeated id replaces the earlier
        /// template in the owner's map.
        /// </summary>
        private void SetListId( int id )
        {
            if ( null == _currentListTemplateWrapper )
            {
                return;
            }
            _currentListTemplateWrapper.AbstractNumId = id;
            _owner.ListTemplateWrappersById [ id ] = _currentListTemplateWrapper;
        }

        #endregion Private Methods

        #endregion Methods
    }
}
