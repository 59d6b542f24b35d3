/*
 * Carries the settable state of a query builder as plain properties. Each setter stores its value
 * and then calls MarkDirty with the property's own name, which is the same key
 * WebQueryBuilderDescriptionMetadata uses for that property's type entry. Entities and
 * QueryBuilderHeaderCollection hold arrays of nested descriptions, and ExpressionTree holds one
 * nested description. The two Ref properties hold strings that the metadata types as a template
 * reference and an event reference.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebQueryBuilderDescription : Description
	{
		#region Properties

		#region Type
		/// <summary>
		/// Returns the key under which WebQueryBuilderDescriptionMetadata registers this class's
		/// constructor and metadata, so a change here must be matched there.
		/// </summary>
		public virtual string Type { get { return "WebQueryBuilder"; } }
		#endregion Type

		#region ShowEntityChangeDialog

		private bool _showEntityChangeDialog;

		/// <summary>
		/// [Type - boolean] 
		/// </summary>
		[ClientName("showEntityChangeDialog")]
		public bool ShowEntityChangeDialog
		{
			get { return _showEntityChangeDialog; }
			set
			{
				_showEntityChangeDialog = value;
				MarkDirty("ShowEntityChangeDialog");
			}
		}
		#endregion ShowEntityChangeDialog

		#region Entities

		/// <summary>
		/// The setter keeps a reference to the array it is given, so changing its elements later
		/// makes no MarkDirty call. Only assigning a new array does.
		/// </summary>
		private WebEntityTypeDescription[] _entities;

		/// <summary>
		/// [Type - WebEntityTypeDescription[]] 
		/// </summary>
		[ClientName("entities")]
		public WebEntityTypeDescription[] Entities
		{
			get { return _entities; }
			set
			{
				_entities = value;
				MarkDirty("Entities");
			}
		}
		#endregion Entities

		#region ExpressionTree

		private WebExpressionTreeDescription _expressionTree;

		/// <summary>
		/// [Type - WebExpressionTreeDescription] 
		/// </summary>
		[ClientName("expressionTree")]
		public WebExpressionTreeDescription ExpressionTree
		{
			get { return _expressionTree; }
			set
			{
				_expressionTree = value;
				MarkDirty("ExpressionTree");
			}
		}
		#endregion ExpressionTree

		#region Locale

		private string _locale;

		/// <summary>
		/// [Type - string] 
		/// </summary>
		[ClientName("locale")]
		public string Locale
		{
			get { return _locale; }
			set
			{
				_locale = value;
				MarkDirty("Locale");
			}
		}
		#endregion Locale

		#region DisableEntityChange

		private bool _disableEntityChange;

		/// <summary>
		/// [Type - boolean] 
		/// </summary>
		[ClientName("disableEntityChange")]
		public bool DisableEntityChange
		{
			get { return _disableEntityChange; }
			set
			{
				_disableEntityChange = value;
				MarkDirty("DisableEntityChange");
			}
		}
		#endregion DisableEntityChange

		#region SearchValueTemplateRef

		private string _searchValueTemplateRef;

		/// <summary>
		/// [Type - string] 
		/// </summary>
		[ClientName("searchValueTemplateRef")]
		public string SearchValueTemplateRef
		{
			get { return _searchValueTemplateRef; }
			set
			{
				_searchValueTemplateRef = value;
				MarkDirty("SearchValueTemplateRef");
			}
		}
		#endregion SearchValueTemplateRef

		#region DisableReturnFieldsChange

		private bool _disableReturnFieldsChange;

		/// <summary>
		/// [Type - boolean] 
		/// </summary>
		[ClientName("disableReturnFieldsChange")]
		public bool DisableReturnFieldsChange
		{
			get { return _disableReturnFieldsChange; }
			set
			{
				_disableReturnFieldsChange = value;
				MarkDirty("DisableReturnFieldsChange");
			}
		}
		#endregion DisableReturnFieldsChange

		#region QueryBuilderHeaderCollection

		/// <summary>
		/// The metadata types this as a collection of WebQueryBuilderHeader items and also adds an
		/// ngQueryList entry for it. As with Entities, only replacing the whole array reports a
		/// change.
		/// </summary>
		private WebQueryBuilderHeaderDescription[] _queryBuilderHeaderCollection;

		/// <summary>
		/// [Type - WebQueryBuilderHeaderDescription[]] 
		/// </summary>
		[ClientName("queryBuilderHeaderCollection")]
		public WebQueryBuilderHeaderDescription[] QueryBuilderHeaderCollection
		{
			get { return _queryBuilderHeaderCollection; }
			set
			{
				_queryBuilderHeaderCollection = value;
				MarkDirty("QueryBuilderHeaderCollection");
			}
		}
		#endregion QueryBuilderHeaderCollection

		#region ExpressionTreeChangeRef

		/// <summary>
		/// The field is named after the event, expressionTreeChange, while MarkDirty receives the
		/// property name. The metadata types this value as an event reference to
		/// expressionTreeChange.
		/// </summary>
		private string _expressionTreeChange;

		/// <summary>
		/// [Type - string] 
		/// </summary>
		[NativeProperty]
		[ClientName("expressionTreeChangeRef")]
		public string ExpressionTreeChangeRef
		{
			get { return _expressionTreeChange; }
			set
			{
				_expressionTreeChange = value;
				MarkDirty("ExpressionTreeChangeRef");
			}
		}
		#endregion ExpressionTreeChangeRef

		#endregion Properties
	}
}
