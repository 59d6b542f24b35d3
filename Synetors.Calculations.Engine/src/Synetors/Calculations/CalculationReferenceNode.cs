using System.Collections.ObjectModel;
using Synetors.Calculations.Engine;

namespace Synetors.Calculations
{
	/// <summary>
	/// Represents an item in the data model used by the reference tree that is displayed in the <see cref="XamFormulaEditor"/>.
	/// </summary>
	public class CalculationReferenceNode
	{
		/// <summary>
		/// Fixed at construction, since no setter exists. A null name is allowed and makes
		/// DisplayNameResolved fall back to the reference's ElementName.
		/// </summary>
		private string _displayName;
		private bool _isDataReference;
		private ReferenceNodeType _nodeType;

		/// <summary>
		/// Initializes a new instance of a <see cref="CalculationReferenceNode"/> object.
		/// </summary>
		/// <param name="displayName">The name to display in the reference tree</param>
		/// <param name="isDataReference"><c>true</c> if this node and its children represent a tree of source reference objects rather than a <see cref="ICalculationValueReference"/> hierarchy.  If <c>true</c> then nodes will be bolded, italicized or have a red foreground by default based on each reference's <see cref="ICalculationValueReference.IsItemSpecified"/>, <see cref="ICalculationValueReference.IsConstant"/> and <see cref="ICalculationValueReference.ReferenceErrorCode"/>.</param>
		/// <param name="nodeType">The type of the node, which is used to determine the node's icon.</param>
		public CalculationReferenceNode(string displayName, bool isDataReference, ReferenceNodeType nodeType)
		{
			// Stored as passed, including null. Null is what lets DisplayNameResolved use the
			// reference name instead.
			_displayName = displayName;
			_isDataReference = isDataReference;
			_nodeType = nodeType;
		}

		/// <summary>
		/// Initializes a new instance of a <see cref="CalculationReferenceNode"/> object.
		/// </summary>
		/// <param name="reference">The <see cref="ICalculationReference" /> associated with this node.</param>
		/// <param name="displayName">The name to display in the reference tree</param>
		/// <param name="isDataReference"><c>true</c> if this node and its children represent a tree of source reference objects rather than a <see cref="ICalculationValueReference"/> hierarchy. If <c>true</c> then nodes will be bolded, italicized or have a red foreground by default based on each reference's <see cref="ICalculationValueReference.IsItemSpecified"/>, <see cref="ICalculationValueReference.IsConstant"/> and <see cref="ICalculationValueReference.ReferenceErrorCode"/>.</param>
		/// <param name="nodeType">The type of the node, which is used to determine the node's icon.</param>
		public CalculationReferenceNode(ICalculationReference reference, string displayName, bool isDataReference, ReferenceNodeType nodeType)
			: this(displayName, isDataReference, nodeType)
		{
			// Assigned after the chained constructor has stored the other fields. Reference stays
			// settable afterwards, so DisplayNameResolved reads it on every access rather than
			// caching a name.
			this.Reference = reference;
		}

		#region Properties (Public)

		#region Reference

		/// <summary>
		/// Gets / sets the associated reference object.
		/// </summary>
		public ICalculationReference Reference { get; set; }

		#endregion //Reference

		#region ChildReferences

		/// <summary>
		/// Gets or sets the collection of children for this node
		/// </summary>
		public ReadOnlyObservableCollection<CalculationReferenceNode> ChildReferences { get; set; }

		#endregion //ChildReferences

		#region IsDataReference

		/// <summary>
		/// Gets if this node and its children represent a tree of source reference objects rather than a <see cref="ICalculationValueReference"/> hierarchy
		/// </summary>
		public bool IsDataReference
		{
			// Fixed at construction; there is no way to change it afterwards.
			get { return _isDataReference; }
		}
		#endregion //IsDataReference

		#region IsExpanded

		/// <summary>
		/// Sets whether the node is expanded. Only set when using the CalculationReferenceNode.ChildReferences Property
		/// </summary>
		/// <remarks>
		/// When using the Flatten functionality there will be no need for this property as the ChildReferences property
		/// will not be set.
		/// </remarks>
		public bool IsExpanded { get; set; }
		#endregion //IsExpanded

		#region SortPriority

		/// <summary>
		/// Gets or sets the sorting priority order of the node in the tree when nodes are sorted by name.
		/// </summary>
		/// <remarks>
		/// Note: This property is not currently used.
		/// </remarks>
		public int SortPriority { get; set; } 
		#endregion //SortPriority

        #region DisplayName
        /// <summary>
        /// Gets the DisplayName property
        /// </summary>
        public string DisplayName
        {
            // Raw constructor value, which may be null. Use DisplayNameResolved when text is
            // needed for display.
            get { return this._displayName; }
        }
        #endregion // DisplayName

        #region DisplayNameResolved

        /// <summary>
        /// Gets the displayname as passed into the constructor or the resolved name from the reference object if the constructor did not specify a name
        /// </summary>
        public string DisplayNameResolved
        {
            get
            {
                // An explicit name wins even when a reference is set. Only null is tested, so an
                // empty string counts as a given name.
                if ( this._displayName != null )
                    return this._displayName;

                if ( this.Reference != null )
                    return this.Reference.ElementName;

                // With neither a name nor a reference, callers get null rather than an empty
                // string.
                return null;
            }
        }
        #endregion // DisplayNameResolved
        
		#region NodeType
		/// <summary>
		/// Gets the <see cref="ReferenceNodeType"/> of the node.
		/// </summary>
		/// <remarks>
		/// <para class="body">This value indicates the type of node and is used to determine the image that will be used for it's icon.</para>
		/// </remarks>
		public ReferenceNodeType NodeType
		{
			// Fixed at construction, so the node's icon type cannot change afterwards.
			get { return _nodeType; }
		}
		#endregion NodeType

		#endregion //Properties (Public)
	}
}
