/*
 * Reads an RTF list override table and turns each override entry into a list that points at a
 * template loaded earlier. Each override group gets a fresh wrapper. Its `ls` number is registered
 * in the owner's ListWrappersById, and its `listid` links it to a template wrapper from
 * ListTemplateWrappersById. Level override groups add ListLevelOverride entries, which are
 * numbered in order, to that list. When the whole table ends, paragraph styles still waiting on an
 * override number get the matching list's Id. Per-entry state lives in instance fields that
 * Initialize clears, and one cached instance is used per thread.
 */
using System;
using System.Collections.Generic;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
	internal class ListOverrideTableInterpreter : InterpreterBase<ListOverrideTableInterpreter>
	{
		/// <summary>
		/// ThreadStatic gives each thread its own cached interpreter, so a load on one thread
		/// cannot disturb another thread's state.
		/// </summary>
		[ThreadStatic]
		private static ListOverrideTableInterpreter _instance;

		public ListOverrideTableInterpreter()
			: base()
		{
			return;
		}

		#region Static Methods

		public static void LoadListOverrideTable(RichTextDocumentInterpreter owner, IRtfGroup group)
		{
			InterpreterBase<ListOverrideTableInterpreter>.GetInstance(ref _instance).LoadGroup(owner, group);
		}

		#endregion // Static Methods

		#region Base class overrides

		#region GroupActionMap

		private static readonly Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();

		protected override Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		#endregion // GroupActionMap

		/// <summary>
		/// Clears the state left by the previous load before the base class takes the owner,
		/// because the instance is reused.
		/// </summary>
		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			_currentListIdIsFromInt = false;
			this._currentListLevelOverride = null;
			this._currentListLevelOverrideHasStartOverride = false;
			this._currentListWrapper = null;

			base.Initialize(owner);
		}

		public override void OnUnsupportedContentDetected()
		{
			this._owner.OnUnsupportedContentDetected();
		}

		#region TagActionMap

		private static readonly Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		protected override Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // TagActionMap

		#endregion // Base class overrides

		#region Implementation

		#region ActionMap construction

		private static Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>> actionMap = new Dictionary<string, Action<ListOverrideTableInterpreter, IRtfGroup>>();
			actionMap["IGStyleId"] = (i, g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGStyleId, false);
			// When no level override group has started one yet, a level override is allocated
			// here. The loaded level definition is stored on it, indexed by that override's Level.
			actionMap["listlevel"] = (i, g) => ListLevelInterpreter.LoadListLevel(i._owner, g, i.GetCurrentListLevelOverrideAllocated().Level, (l) => i.GetCurrentListLevelOverrideAllocated().LevelDefinition = l);
			// Each level override group starts a new ListLevelOverride. At its end the start value
			// is resolved and the current override is dropped.
			actionMap["lfolevel"] = (i, g) => i.VisitChildrenOfGroup(g, () => i.InitializeCurrentListLevelOverride(), i.OnListLevelOverrideLoaded, null, true);
			// Each override entry gets a fresh wrapper when its group starts and is published when
			// its group ends.
			actionMap["listoverride"] = (i, g) => i.VisitChildrenOfGroup(g, () => i.InitializeCurrentListWrapper(), () => i.OnListOverrideLoaded(), null, true);
			actionMap["listoverridetable"] = (i, g) => i.VisitChildrenOfGroup(g, null, () => i.OnListOverrideTableLoaded(), null, true);
			return actionMap;
		}

		private static Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>> actionMap = new Dictionary<string, Action<ListOverrideTableInterpreter, IRtfTag>>();
			actionMap["listid"] = (i, t) => i.SetListId(t.ValueAsNumber);
			actionMap["ls"] = (i, t) => i.SetListOverrideId(t.ValueAsNumber);
			actionMap["listoverridestartat"] = (i, t) => i._currentListLevelOverrideHasStartOverride = true;
			// The tag's numeric value is cast to Int32 and stored directly as the override's
			// start.
			actionMap["levelstartat"] = (i, t) => i.GetCurrentListLevelOverrideAllocated().StartOverride = (Int32)t.ValueAsNumber;
			// The chained assignment maps both keys to the same no-op lambda below.
			actionMap["listoverridecount"] = // Simply skip the counter.
			actionMap["listoverrideformat"] = // Simply skip this tag since formatting overrides are not supported.
				(i, t) => { return; };
			return actionMap;
		}

		#endregion // ActionMap construction

		#region AppendIGStyleId

		/// <summary>
		/// While the list Id still holds the text of its `ls` number, the first IGStyleId chunk
		/// replaces it and later chunks are appended. For example, after `ls` 3 the Id is "3". The
		/// chunks "ab" and then "cd" turn it into "ab" and then "abcd".
		/// </summary>
		private void AppendIGStyleId(String id)
		{
			if (_currentListWrapper != null)
			{
				if (_currentListIdIsFromInt) 
				{
					_currentListWrapper.List.Id = null;
					_currentListIdIsFromInt = false;
				}
				
				// A null Id concatenated with a string yields just the string, so the first chunk
				// needs no special case.
				_currentListWrapper.List.Id = _currentListWrapper.List.Id + id;
			}
		}
		#endregion AppendIGStyleId

		#region GetCurrentListLevelAllocated

		private ListLevelOverride GetCurrentListLevelOverrideAllocated()
		{
			if (null == _currentListLevelOverride)
				this.InitializeCurrentListLevelOverride();

			return _currentListLevelOverride;
		}

		#endregion // GetCurrentListLevelAllocated

		#region GetCurrentListWrapperAllocated

		private ListWrapper GetCurrentListWrapperAllocated()
		{
			if (null == _currentListWrapper)
				this.InitializeCurrentListWrapper();

			return _currentListWrapper;
		}

		#endregion // GetCurrentListWrapperAllocated

		#region InitializeCurrentListLevelOverride

		/// <summary>
		/// The override's Level is the list's override count before it is added. The first override
		/// gets 0 and the second gets 1.
		/// </summary>
		private void InitializeCurrentListLevelOverride()
		{
			_currentListLevelOverride = new ListLevelOverride();
			RichTextList list = this.GetCurrentListWrapperAllocated().List;
			_currentListLevelOverride.Level = list.LevelOverrides.Count;
			list.LevelOverrides.Add(_currentListLevelOverride);
		}

		#endregion // InitializeCurrentListLevelOverride

		#region InitializeCurrentListWrapper

		private void InitializeCurrentListWrapper()
		{
			_currentListWrapper = ListWrapper.CreateForLoading(new RichTextList());
		}

		#endregion // InitializeCurrentListWrapper

		#region OnListLevelOverrideLoaded

		/// <summary>
		/// The start override is copied from the level definition's Start only when
		/// `listoverridestartat` was seen and a level definition was loaded.
		/// </summary>
		private void OnListLevelOverrideLoaded()
		{
			// If a startAt override was set, then assign the level's start.
			if (null != this._currentListLevelOverride && null != this._currentListLevelOverride.LevelDefinition && _currentListLevelOverrideHasStartOverride)
				this._currentListLevelOverride.StartOverride = this._currentListLevelOverride.LevelDefinition.Start;

			_currentListLevelOverride = null;
		}

		#endregion // OnListLevelOverrideLoaded

		#region OnListOverrideLoaded

		/// <summary>
		/// A finished list is added to the document's lists only when it is linked to a template
		/// wrapper whose StyleLink is null. A list with no template match, or one whose template
		/// belongs to a list style, is not added.
		/// </summary>
		private void OnListOverrideLoaded()
		{
			if (null == _currentListWrapper)
				return;

			if (_currentListWrapper.ListTemplateWrapper != null && _currentListWrapper.ListTemplateWrapper.StyleLink == null)
				this._owner.RootNode.Lists.Add(_currentListWrapper.List);

			this._currentListWrapper = null;
			this._currentListIdIsFromInt = false;
		}

		#endregion // OnListOverrideLoaded

		#region OnListOverrideTableLoaded

		/// <summary>
		/// Runs once the whole override table has been read, so each override number is registered
		/// by then. Every pending paragraph style gets the Id of the list registered under its
		/// number.
		/// </summary>
		private void OnListOverrideTableLoaded()
		{
			if (this._owner.ListOverrideIdsPendingDefinitions.Count == 0)
				return;

			foreach (KeyValuePair<ParagraphStyle, Int32> item in this._owner.ListOverrideIdsPendingDefinitions)
			{
				ParagraphStyle paragraphStyle = item.Key;
				Int32 listId = item.Value;

				ListWrapper listWrapper;

				if (false == this._owner.ListWrappersById.TryGetValue(listId, out listWrapper))
					return;

				// Apply the new paragraph settings to the paragraph style.
				SerializationUtilities.GetParagraphSettingsAllocated(paragraphStyle).ListId = listWrapper.List.Id;
			}

			this._owner.ListOverrideIdsPendingDefinitions.Clear();
		}

		#endregion // OnListOverrideTableLoaded

		#region SetListId

		/// <summary>
		/// An unknown template id leaves the current list unlinked. Style links are verified before
		/// linking. A template with a NumStyleLink makes the list refer to that list style by
		/// ListStyleId, and any other template is attached directly.
		/// </summary>
		private void SetListId(Int32 id)
		{
			ListWrapper currentList = this.GetCurrentListWrapperAllocated();

			ListTemplateWrapper listTemplateWrapper;
			if (false == this._owner.ListTemplateWrappersById.TryGetValue(id, out listTemplateWrapper))
				return;
			
			// Set style links to the corresponding RichTextStyleBase objects.
			this._owner.StyleTable.VerifyStyleLinks();
			currentList.ListTemplateWrapper = listTemplateWrapper;
			if (listTemplateWrapper.NumStyleLink != null)
				currentList.List.ListStyleId = listTemplateWrapper.NumStyleLink;
			else
				currentList.List.Template = listTemplateWrapper.ListTemplate;
		}

		#endregion // SetListId

		#region SetListOverrideId

		/// <summary>
		/// The number becomes both NumId and the initial text Id. The flag lets a later IGStyleId
		/// replace that Id. A repeated number overwrites the earlier registration in
		/// ListWrappersById.
		/// </summary>
		private void SetListOverrideId(Int32 id)
		{
			ListWrapper currentList = this.GetCurrentListWrapperAllocated();
			currentList.NumId = id;
			currentList.List.Id = id.ToString();
			_currentListIdIsFromInt = true;
			this._owner.ListWrappersById[id] = currentList;
		}

		#endregion // SetListOverrideId

		#region Private Members

		private ListLevelOverride _currentListLevelOverride;
		private Boolean _currentListLevelOverrideHasStartOverride;
		private ListWrapper _currentListWrapper;

		private bool _currentListIdIsFromInt;

		#endregion // Private Members

		#endregion // Implementation
	}
}
