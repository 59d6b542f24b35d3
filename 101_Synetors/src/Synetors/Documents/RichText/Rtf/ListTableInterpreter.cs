/*
 * Reads an RTF list table into ListTemplate objects. Each list group builds one template wrapper
 * whose levels are appended in order. The wrapper is registered in the owner's
 * ListTemplateWrappersById under its `listid`. A `liststylename` group also builds a ListStyle
 * from the current template, and that style is added to the document when its list ends. After the
 * whole table is read, each template's raw `liststyleid` text is parsed as an integer and mapped
 * to a ListStyle id from the style table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
	internal class ListTableInterpreter : InterpreterBase<ListTableInterpreter>, IStyleInterpreter
	{
		/// <summary>
		/// Holds one reusable interpreter per thread.
		/// </summary>
		[ThreadStatic]
		private static ListTableInterpreter _instance;

		public ListTableInterpreter()
			: base()
		{
			return;
		}

		#region Static Methods

		public static void LoadListTable(RichTextDocumentInterpreter owner, IRtfGroup group)
		{
			InterpreterBase<ListTableInterpreter>.GetInstance(ref _instance).LoadGroup(owner, group);
		} 

		#endregion // Static Methods

		#region Base class overrides

		#region GroupActionMap

		private static readonly Dictionary<string, Action<ListTableInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();

		protected override Dictionary<string, Action<ListTableInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		#endregion // GroupActionMap

		/// <summary>
		/// Drops any template or style left from the previous load before handing the owner to the
		/// base class.
		/// </summary>
		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			this._currentListTemplateWrapper = null;
			this._currentListStyleConstructionInfo = null;

			base.Initialize(owner);
		}

		public override void OnUnsupportedContentDetected()
		{
			this._owner.OnUnsupportedContentDetected();
		}

		#region TagActionMap

		private static readonly Dictionary<string, Action<ListTableInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		protected override Dictionary<string, Action<ListTableInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // TagActionMap

		#endregion // Base class overrides

		#region Implementation

		#region ActionMap construction

		private static Dictionary<string, Action<ListTableInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<ListTableInterpreter, IRtfGroup>> actionMap = new Dictionary<string, Action<ListTableInterpreter, IRtfGroup>>();
			actionMap["listtable"] = (i, g) => i.VisitChildrenOfGroup(g, null, i.OnListTableLoaded, null, true);
			// A level's index is the template's level count before it is appended, so the third
			// level loaded gets index 2.
			actionMap["listlevel"] = (i, g) => ListLevelInterpreter.LoadListLevel(i._owner, g, i.GetCurrentListTemplateWrapperAllocated().ListTemplate.LevelDefinitions.Count, (l) => i.GetCurrentListTemplateWrapperAllocated().ListTemplate.LevelDefinitions.Add(l));
			actionMap["IGStyleId"] = (i, g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGStyleId, false);
			actionMap["list"] = (i, g) => i.VisitChildrenOfGroup(g, null, i.OnListLoaded, null, true);
			// The style is created when the name group starts, and the group's text is appended to
			// it as the style name.
			actionMap["liststylename"] = (i, g) => i.VisitChildrenOfGroup(g, i.InitializeListStyleFromListTemplate, null, i.AppendCurrentStyleName, true);
			return actionMap;
		}

		private static Dictionary<string, Action<ListTableInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<ListTableInterpreter, IRtfTag>> actionMap = new Dictionary<string, Action<ListTableInterpreter, IRtfTag>>();
			// The shared style tag actions are registered first, so entries assigned below replace
			// any with the same name.
			StyleHandler.RegisterTagActions(actionMap);
			// Starts a fresh template wrapper, so the levels and ids that follow go into a new
			// template.
			actionMap["list"] = (i, t) => i.InitializeCurrentListTemplateWrapper();
			actionMap["listhybrid"] = (i, t) => { return; };
			actionMap["listid"] = (i, t) => i.SetListId(t.ValueAsNumber);
			actionMap["listsimple"] = (i, t) => { return; };
			// Stores the raw text. OnListTableLoaded later turns it into a style id or null.
			actionMap["liststyleid"] = (i, t) => i.GetCurrentListTemplateWrapperAllocated().NumStyleLink = t.ValueAsText;
			return actionMap;
		}

		#endregion // ActionMap construction

		#region AppendCurrentStyleName

		private void AppendCurrentStyleName(String name)
		{
			if (this._currentListStyleConstructionInfo != null)
				this._currentListStyleConstructionInfo.AppendStyleName(name);
		}

		#endregion // AppendCurrentStyleName

		#region AppendIGStyleId

		/// <summary>
		/// Runs only while a list style is being built. Each chunk goes to the style builder and is
		/// also appended to the template's StyleLink, which starts out as the style's Id.
		/// </summary>
		private void AppendIGStyleId(String id)
		{
			if (_currentListStyleConstructionInfo != null)
			{
				_currentListStyleConstructionInfo.AppendIGStyleId(id);

				if (this._currentListTemplateWrapper != null)
					this._currentListTemplateWrapper.StyleLink = this._currentListTemplateWrapper.StyleLink + id;
			}
		}

		#endregion // AppendIGStyleId

		#region GetCurrentListTemplateWrapperAllocated

		private ListTemplateWrapper GetCurrentListTemplateWrapperAllocated()
		{
			if (null == this._currentListTemplateWrapper)
				this.InitializeCurrentListTemplateWrapper();

			return _currentListTemplateWrapper;
		}

		#endregion // GetCurrentListTemplateWrapperAllocated

		#region InitializeCurrentListTemplateWrapper

		private void InitializeCurrentListTemplateWrapper()
		{
			_currentListTemplateWrapper = new ListTemplateWrapper(new ListTemplate());
		}

		#endregion // InitializeCurrentListTemplateWrapper

		#region InitializeListStyleFromListTemplate

		/// <summary>
		/// Builds the style with the template's AbstractNumId, so it relies on `listid` having been
		/// read earlier in the same list group. The template and the style are linked both ways.
		/// </summary>
		private void InitializeListStyleFromListTemplate()
		{
			ListTemplateWrapper templateWrapper = this.GetCurrentListTemplateWrapperAllocated();
			this._currentListStyleConstructionInfo = StyleBuilder.Create<ListStyle>(this._owner.StyleTable, templateWrapper.AbstractNumId);
			ListStyle listStyle = (ListStyle)this._currentListStyleConstructionInfo.Style;
			listStyle.Template = templateWrapper.ListTemplate;
			templateWrapper.StyleLink = listStyle.Id;
		}

		#endregion // InitializeListStyleFromListTemplate

		#region OnListLoaded

		/// <summary>
		/// A style built for this list is finalized only when a template was current. The template
		/// is cleared first, so the next list starts fresh.
		/// </summary>
		private void OnListLoaded()
		{
			if (null == _currentListTemplateWrapper)
				return;

			this._currentListTemplateWrapper = null;

			if (this._currentListStyleConstructionInfo != null)
				this.OnStyleLoaded();
		}

		#endregion // OnListLoaded

		#region OnListTableLoaded

		/// <summary>
		/// Text that is not an invariant-culture integer clears the link. For example, "5" becomes
		/// the id the style table gives for ListStyle 5.
		/// </summary>
		private void OnListTableLoaded()
		{
			foreach (ListTemplateWrapper item in this._owner.ListTemplateWrappersById.Values)
			{
				if (item.NumStyleLink != null)
				{
					int id;
					if (!Int32.TryParse(item.NumStyleLink, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
						item.NumStyleLink = null;
					else
						item.NumStyleLink = this._owner.StyleTable.GetStyleId<ListStyle>(id);
				}
			}
		}

		#endregion // OnListTableLoaded

		#region OnStyleLoaded

		/// <summary>
		/// The style is added to the document before the builder finalizes it with TableArea.None,
		/// and then the builder is released.
		/// </summary>
		private void OnStyleLoaded()
		{
			if (null == this._currentListStyleConstructionInfo)
				return;

			this._owner.RootNode.Styles.Add(this._currentListStyleConstructionInfo.Style);
			this._currentListStyleConstructionInfo.FinalizeCurrentStyle(this, TableArea.None);
			this._currentListStyleConstructionInfo = null;
		}

		#endregion // OnStyleLoaded

		#region SetListId

		/// <summary>
		/// A `listid` read while no template is current is ignored. A repeated id replaces the
		/// earlier template in the owner's map.
		/// </summary>
		private void SetListId(Int32 id)
		{
			if (this._currentListTemplateWrapper != null)
			{
				this._currentListTemplateWrapper.AbstractNumId = id;
				this._owner.ListTemplateWrappersById[id] = this._currentListTemplateWrapper;
			}
		}

		#endregion // SetListId

		#region IStyleInterpreter Implementation

		/// <summary>
		/// Builds a style from the current template on demand when none is under construction.
		/// </summary>
		RichTextStyleBase IStyleInterpreter.GetCurrentStyleAllocated()
		{
			if (null == _currentListStyleConstructionInfo)
				this.InitializeListStyleFromListTemplate();

			return _currentListStyleConstructionInfo.Style;
		}

		StyleTable IStyleInterpreter.StyleTable
		{
			get { return _owner.StyleTable; }
		}

		#endregion // IStyleInterpreter Implementation

		#region Private Members

		private ListTemplateWrapper _currentListTemplateWrapper;
		private StyleBuilder _currentListStyleConstructionInfo;

		#endregion // Private Members

		#endregion // Implementation
	}
}
