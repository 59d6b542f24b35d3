/*
 * Copies an RTF info group into the document properties of the owner's root node. LoadInfo takes
 * this thread's reused instance and passes the group to LoadGroup. The info group is recursed
 * into, and each text-valued child such as author or title is gathered through three callbacks:
 * one resets a shared buffer, one appends each text piece to it, and one stores the result in the
 * matching property. The creatim and revtim groups are parsed by TimeInterpreter, whose callback
 * sets Created or LastModified.
 */
using Itenso.Rtf;
using System;
using System.Collections.Generic;

namespace Synetors.Documents.RichText.Rtf
{
    internal class DocumentInfoInterpreter : InterpreterBase<DocumentInfoInterpreter>
    {
        #region Fields

        [ThreadStatic]
        private static DocumentInfoInterpreter _instance;

        private static readonly Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

        /// <summary>
        /// One buffer shared by all text groups; this works only because each group's start
        /// callback resets it to empty before that group's text is appended.
        /// </summary>
        private string _currentValue;

        #endregion // Fields

        #region Methods

        public DocumentInfoInterpreter()
        {

        }

        #region CreateGroupActionMap
        private static Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            // For an author group whose text arrives as "A" then "B", the buffer goes from "" to
            // "A" to "AB", and Author is then set to "AB". Group names and property names don't
            // always match: operator sets LastModifiedBy and doccomm sets Comments.
            return new Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>>
            {
                { "info", (i, g) => i.VisitChildrenOfGroup(g, null, null, null, true) },
                { "author", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Author = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "category", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Category = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "company", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Company = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "doccomm", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Comments = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "keywords", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Keywords = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "manager", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Manager = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "operator", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.LastModifiedBy = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "subject", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Subject = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "title", (i, g) => i.VisitChildrenOfGroup(g, () => { i._currentValue = ""; }, () => { i._owner.RootNode.DocumentProperties.Title = i._currentValue; }, (s) => { i._currentValue += s; }) },
                { "creatim", (i, g) => TimeInterpreter.LoadInfo(i._owner, g, (value) => i._owner.RootNode.DocumentProperties.Created = value)},
                { "revtim", (i, g) => TimeInterpreter.LoadInfo(i._owner, g, (value) => i._owner.RootNode.DocumentProperties.LastModified = value)},

                // we intentionally handle these groups by doing nothing to ignore their content
                { "hlinkbase", (i, g) => {} },
                { "printim", (i, g) => {} },
                { "buptim", (i, g) => {} },
            };
        }
        #endregion // CreateGroupActionMap
        
        /// <summary>
        /// A mapping from one string specifying the tag being visited to an <see cref="Action&lt;DocumentInfoInterpreter, IRtfTag&gt;"/>
        /// specifying what action to take on this <see cref="DocumentInfoInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>> TagActionMap { get { return _tagActionMap; } }

        /// <summary>
        /// A mapping from one string specifying the group being visited to an <see cref="Action&lt;DocumentInfoInterpreter, IRtfGroup&gt;"/>
        /// specifying what action to take on this <see cref="DocumentInfoInterpreter"/> instance.
        /// </summary>
        protected override Dictionary<string, Action<DocumentInfoInterpreter, IRtfGroup>> GroupActionMap { get { return _groupActionMap; } }

        #region CreateTagActionMap
        /// <summary>
        /// No control words are handled here; values come only from group text or from
        /// TimeInterpreter.
        /// </summary>
        private static Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>> CreateTagActionMap()
        {
            return new Dictionary<string, Action<DocumentInfoInterpreter, IRtfTag>>
            {
            };
        }
        #endregion // CreateTagActionMap

        #region Initialize
        protected override void Initialize(RichTextDocumentInterpreter owner)
        {
            // Reset because the instance is reused on this thread and may still hold text from a
            // load that stopped partway.
            this._currentValue = "";

            // Created only when missing, so the property assignments in the group actions never
            // hit null, and properties set earlier that this group doesn't mention keep their
            // values.
            if (owner.RootNode.DocumentProperties == null)
                owner.RootNode.DocumentProperties = new DocumentProperties();

            base.Initialize(owner);
        }
        #endregion // Initialize

        #region LoadInfo
        public static void LoadInfo(RichTextDocumentInterpreter owner, IRtfGroup group)
        {
            var infoInterpreter = InterpreterBase<DocumentInfoInterpreter>.GetInstance(ref _instance);
            infoInterpreter.LoadGroup(owner, group);
        }
        #endregion //LoadInfo

        #region OnUnsupportedContentDetected
        public override void OnUnsupportedContentDetected()
        {
            this._owner.OnUnsupportedContentDetected();
        }
        #endregion // OnUnsupportedContentDetected

        #endregion // Methods
    }
}
