using Itenso.Rtf;
using Itenso.Rtf.Interpreter;
using System;
using System.Collections.Generic;

namespace Synetors.Documents.RichText.Rtf
{
	#region DocumentInfoInterpreter

	internal class DocumentInfoInterpreter : InterpreterBase<DocumentInfoInterpreter>
	{
		#region Members

		private static readonly Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
		#endregion //Members	
    
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentInfoInterpreter"/> class.
		/// </summary>
		public DocumentInfoInterpreter()
		{
		} 
		#endregion //Constructor

		#region Base class overrides

		#region GroupActionMap
		/// <summary>
		/// Returns the map used for resolving actions associated with a group based on its tag name.
		/// </summary>
		protected override Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>> GroupActionMap
		{
			get
			{
				return _groupActionMap;
			}
		}
		#endregion //GroupActionMap	
    
		#region Initialize
		/// <summary>Called to initialize the interpreter immediately before visiting a content group.</summary>
		/// <param name="owner">The root <see cref="RichTextDocumentInterpreter"/> that owns this interpreter.</param>
		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			// Clears any text left from an earlier load on this thread before the first property
			// group is read.
			_currentValue = "";

			// Properties already on the root are kept and extended; a new object is created only
			// when none exists, so the property setters below never meet null.
			if (owner.RootNode.DocumentProperties == null)
				owner.RootNode.DocumentProperties = new DocumentProperties();

			base.Initialize(owner);
		}
		#endregion //Initialize

		#region OnUnsupportedContentDetected
		/// <summary>
		/// <para>Called when an unsupported piece of content is detected.</para>
		/// <para>The default implementation will call <see cref="RichTextDocumentInterpreter.OnUnsupportedContentDetected"/> on the owning root <see cref="RichTextDocumentInterpreter"/>.</para>
		/// </summary>
		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		} 
		#endregion //OnUnsupportedContentDetected

		#region TagActionMap
		/// <summary>
		/// Returns the map used for resolving actions associated with a tag based on its tag name.
		/// </summary>
		protected override Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>> TagActionMap
		{
			get
			{
				return _tagActionMap;
			}
		}
		#endregion //TagActionMap 

		#endregion // Base class overrides
	
		#region Methods

		#region CreateGroupActionMap
		private static Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>> map = new Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>>();

			// The info group only dispatches its children; it has no value of its own to collect.
			map["info"] = (i, g) => i.VisitChildrenOfGroup(g, null, null, null, true);
			// Each text property group clears the buffer on entry, appends every text run, and
			// assigns the joined text on exit, so text split across several runs is kept whole.
			map["author"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Author = i._currentValue, s => i._currentValue += s, false);
			map["category"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Category = i._currentValue, s => i._currentValue += s, false);
			map["company"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Company = i._currentValue, s => i._currentValue += s, false);
			map["doccomm"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Comments = i._currentValue, s => i._currentValue += s, false);
			map["keywords"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Keywords = i._currentValue, s => i._currentValue += s, false);
			map["manager"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Manager = i._currentValue, s => i._currentValue += s, false);
			map["operator"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.LastModifiedBy = i._currentValue, s => i._currentValue += s, false);
			map["subject"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Subject = i._currentValue, s => i._currentValue += s, false);
			map["title"] = (i, g) => i.VisitChildrenOfGroup(g, () => i._currentValue = "", () => i._owner.RootNode.DocumentProperties.Title = i._currentValue, s => i._currentValue += s, false);

			// Creation and revision times are parsed by the time interpreter, which passes back
			// the value to assign.
			map["creatim"] = (i, g) => TimeInterpreter.LoadInfo(i._owner, g, value => i._owner.RootNode.DocumentProperties.Created = value);
			map["revtim"] = (i, g) => TimeInterpreter.LoadInfo(i._owner, g, value => i._owner.RootNode.DocumentProperties.LastModified = value);

			// We don't need to do anything these, but still want to not trigger
			// 'unsupported content detected' when we hit them.
			map["hlinkbase"] = (i, g) => { };
			// These groups are registered only so that they are not reported as unsupported; their
			// contents are discarded.
			map["printim"] = (i, g) => { };
			map["buptim"] = (i, g) => { };

			return map;
		} 
		#endregion //CreateGroupActionMap

		#region CreateTagActionMap
		private static Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>> map = new Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>>();

			// No tags are handled directly; all document information arrives as groups.
			return map;
		} 
		#endregion //CreateTagActionMap
	
		#region LoadInfo
		public static void LoadInfo(RichTextDocumentInterpreter owner, IRtfGroup group)
		{
			GetInstance(ref _instance).LoadGroup(owner, group);
		}
		#endregion //LoadInfo
	
		#endregion //Methods

		#region Private Members

		/// <summary>
		/// One cached interpreter per thread, so the shared text buffer is never used by two loads
		/// at once.
		/// </summary>
		[ThreadStatic]
		private static DocumentInfoInterpreter _instance;
		/// <summary>
		/// Buffer for the property group being read; it only holds valid text between that group's
		/// start and end actions.
		/// </summary>
		private string _currentValue;

		#endregion //Private Members		
	}

	#endregion //DocumentInfoInterpreter
}
