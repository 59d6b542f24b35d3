using System.Windows;
using System.Collections.Generic;
using Synetors.Windows.Helpers;
using System;

namespace Synetors.Controls.Editors {
    
    /// <summary>
    /// Base for the category and property rows of a XamPropertyGrid. It holds the expansion,
    /// selection and filter state, and the links into the flat item list. Dispose releases the
    /// child items recursively.
    /// </summary>
    public abstract class PropertyGridItem : DependencyObject, IDisposable
    {
        #region Private Members

        private List<PropertyGridPropertyItem> _childrenInternal;
        /// <summary>
        /// Int32.MaxValue is the default, so an item with no explicit sort order takes the largest
        /// possible value.
        /// </summary>
        private int _sortOrder = Int32.MaxValue;
        private ItemFilterConditionEvaluator _itemFilterConditionEvaluator;

        #endregion //Private Members
    
        #region Constructor
        internal PropertyGridItem()
        {
        }
        #endregion //Constructor

        #region String Override

        /// <summary>
        /// Creates a string from of debug information.
        /// </summary>
        public override string ToString()
        {
            // Only category items report "Category"; every other subclass is labelled "Property".
            string itemType = this is PropertyGridCategoryItem ? "Category" : "Property";
            return string.Format("DisplayName: {0}, Type: {1}", this.DisplayName, itemType);
        }
        #endregion //String Override

        #region Public Properties

        #region Children
        /// <summary>
        /// Gets a collection of properties within this parent item.
        /// </summary>
        public IEnumerable<PropertyGridPropertyItem> Children
        {
            get
            {
                // Iterates a lazily created list, so reading Children on an item with no children
                // allocates an empty list instead of returning null.
                foreach (PropertyGridPropertyItem item in this.ChildrenInternal)
                {
                    yield return item;
                }
            }
        }
        #endregion //Children
    
        #region Description                                                     [DP]
		/// <summary>
        /// Dependency Property used with Description property.
		/// <seealso cref="Description"/>
		/// </summary>
		public static readonly DependencyProperty DescriptionProperty = DependencyPropertyUtilities.Register("Description", typeof(string), typeof(PropertyGridItem), DependencyPropertyUtilities.CreateMetadata(string.Empty, new PropertyChangedCallback(OnDescriptionPropertyChanged)));
		
		private static void OnDescriptionPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Description of the member this item represents.
		/// <para><b>Remarks: </b>by default this value is extracted from the associated type descriptor</para>
		/// </summary>
		/// <seealso cref="DescriptionProperty"/>
		public string Description
		{
			get
			{
				return (string)this.GetValue(PropertyGridItem.DescriptionProperty);
			}
			set
			{
				this.SetValue(PropertyGridItem.DescriptionProperty, value);
			}
		}
		#endregion //Description
    
		#region DisplayName                                                     [DP]
		/// <summary>
        /// Dependency Property used with DisplayName property.
		/// <seealso cref="DisplayName"/>
		/// </summary>
		public static readonly DependencyProperty DisplayNameProperty = DependencyPropertyUtilities.Register("DisplayName", typeof(string), typeof(PropertyGridItem), DependencyPropertyUtilities.CreateMetadata(string.Empty, new PropertyChangedCallback(OnDisplayNamePropertyChanged)));
		
		private static void OnDisplayNamePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets the property name used in display
		/// </summary>
		/// <seealso cref="DisplayNameProperty"/>
		public string DisplayName
		{
			get
			{
				return (string)this.GetValue(PropertyGridItem.DisplayNameProperty);
			}
			set
			{
				this.SetValue(PropertyGridItem.DisplayNameProperty, value);
			}
		}
		#endregion //DisplayName

        #region HasChildren
        /// <summary>
        /// Returns true if it has child nodes or false if it doesn't. 
        /// </summary>
        public bool HasChildren
        {
            get
            {
                return this.ChildrenInternal.Count > 0;
            } 
        }
        #endregion //HasChildren

        #region IsExpanded                                                    [DP]
		/// <summary>
        /// Dependency Property used with IsExpanded property.
		/// <seealso cref="IsExpanded"/>
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty = DependencyPropertyUtilities.Register("IsExpanded", typeof(bool), typeof(PropertyGridItem), DependencyPropertyUtilities.CreateMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsExpandedPropertyChanged)));
		
		private static void OnIsExpandedPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
            // The cast is not null-checked. The callback assumes it only fires on a
            // PropertyGridItem that already has its PropertyGrid set, otherwise it throws.
            PropertyGridItem c = o as PropertyGridItem;
            // The subclass hook runs before the flat list is invalidated. A collapsing category
            // therefore notifies the grid while the old layout information still exists.
            c.OnIsExpandedChanged((bool)e.NewValue);

            // Expanding or collapsing changes how many rows are visible under this item. The
            // aggregate information cached on every node must be rebuilt before layout runs again.
            c.PropertyGrid.FlatItemList.InvalidateAggregateInfoOnAllNodes();
            c.PropertyGrid.InvalidateLayout();
        }
        
        /// <summary>
        /// Gets or sets whether this item is expanded.
        /// </summary>
        /// <seealso cref="IsExpandedProperty"/>
		public bool IsExpanded
		{
			get
			{
				return (bool)this.GetValue(PropertyGridItem.IsExpandedProperty);
			}
			set
			{
				this.SetValue(PropertyGridItem.IsExpandedProperty, value);
			}
		}
		#endregion //IsExpanded
        
        #region IsExpandable                                                  [DP]
		/// <summary>
        /// Dependency Property key used with IsExpandable property.
		/// <seealso cref="IsExpandable"/>
		/// </summary>
		internal static readonly DependencyPropertyKey IsExpandablePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("IsExpandable", typeof(bool), typeof(PropertyGridItem), KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsExpandablePropertyChanged));
        
        /// <summary>
        /// Dependency Property used with IsExpandable property.
        /// <seealso cref="IsExpandable"/>
        /// </summary>
        public static readonly DependencyProperty IsExpandableProperty = PropertyGridItem.IsExpandablePropertyKey.DependencyProperty;

        private static void OnIsExpandablePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
            // Only categories copy IsExpandable into IsExpandableResolved. For property items,
            // IsExpandableResolved is set elsewhere, by whatever sets its internal setter.
            PropertyGridCategoryItem categoryItem = o as PropertyGridCategoryItem;
            if (categoryItem != null)
                categoryItem.IsExpandableResolved = (bool)e.NewValue;
		}

        /// <summary>
        /// Indicates whether this item is expandable. This is initially inherted from the parent PropertyGridCategory or
        /// from the PropertyGrid itself and can then be set explicitly per property in the UI or via MVVM.
        /// </summary>
        /// <seealso cref="IsExpandableProperty"/>
        /// <seealso cref="IsExpandableResolvedProperty"/>
		public bool IsExpandable
		{
			get
			{
				return (bool)this.GetValue(IsExpandableProperty);
			}
            internal set
			{
                this.SetValue(IsExpandablePropertyKey, value);
			}
		}
		#endregion //IsExpandable
        
        #region IsExpandableResolved                                          [DP]
		/// <summary>
        /// Dependency Property key used with IsExpandableResolved property.
		/// <seealso cref="IsExpandableResolved"/>
		/// </summary>
		internal static readonly DependencyPropertyKey IsExpandableResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("IsExpandableResolved", typeof(bool), typeof(PropertyGridItem), KnownBoxes.FalseBox, null);
        
        /// <summary>
        /// Dependency Property used with IsExpandableResolved property.
        /// <seealso cref="IsExpandableResolved"/>
        /// </summary>
        public static readonly DependencyProperty IsExpandableResolvedProperty = PropertyGridItem.IsExpandableResolvedPropertyKey.DependencyProperty;
        
        /// <summary>
        /// Returns true if this item is expandable considering whether it's parent categories are also expandable
        /// </summary>
        /// <seealso cref="IsExpandableResolvedProperty"/>
        /// <seealso cref="IsExpandable"/>
		public bool IsExpandableResolved
		{
			get
			{
                return (bool)this.GetValue(IsExpandableResolvedProperty);
			}
            internal set
			{
                this.SetValue(IsExpandableResolvedPropertyKey, value);
			}
		}
		#endregion //IsExpandableResolved

        #region IsFilteredOut
        /// <summary>
        /// Returns true if this <see cref="PropertyGridItem"/> is filtered out otherwise returns false.
        /// </summary>
        public bool IsFilteredOut { get; internal set; }
        #endregion //IsFilteredOut

        #region IsSelected                                                    [DP]
		/// <summary>
        /// Dependency Property used with IsSelected property.
		/// <seealso cref="IsSelected"/>
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty = DependencyPropertyUtilities.Register("IsSelected", typeof(bool), typeof(PropertyGridItem), DependencyPropertyUtilities.CreateMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsSelectedPropertyChanged)));
		
		private static void OnIsSelectedPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
		}

        /// <summary>
        /// Returns true if the member is currently selected in a PropertyGrid instance otherwise it returns false.
        /// </summary>
        /// <seealso cref="IsSelectedProperty"/>
		public bool IsSelected
		{
			get
			{
				return (bool)this.GetValue(PropertyGridItem.IsSelectedProperty);
			}
			set
			{
				this.SetValue(PropertyGridItem.IsSelectedProperty, value);
			}
		}
		#endregion //IsSelected
    
		#region NestingLevel                                                     [DP]
		/// <summary>
        /// Dependency Property key used with NestingLevel property.
		/// <seealso cref="NestingLevel"/>
		/// </summary>
		internal static readonly DependencyPropertyKey NestingLevelPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("NestingLevel", typeof(int), typeof(PropertyGridItem), 0, null);
        
        /// <summary>
        /// Dependency Property used with NestingLevel property.
        /// <seealso cref="NestingLevel"/>
        /// </summary>
        public static readonly DependencyProperty NestingLevelProperty = PropertyGridItem.NestingLevelPropertyKey.DependencyProperty;
        
        /// <summary>
        /// The level at which this property item is nested - 1 being at the lowest level while a higher value indiciates
        /// it is nested within another PropertyGridItem
        /// </summary>
        /// <seealso cref="NestingLevelProperty"/>
		public int NestingLevel
		{
			get
			{
                return (int)this.GetValue(NestingLevelProperty);
			}
            internal set
			{
                this.SetValue(NestingLevelPropertyKey, value);
			}
		}
		#endregion //NestingLevel

        #region PropertyGrid

        /// <summary>
        /// Returns the <see cref="XamPropertyGrid"/> to which the <see cref="PropertyGridItem"/> belongs. 
        /// </summary>
        public XamPropertyGrid PropertyGrid { get; internal set; } 

        #endregion //PropertyGrid

        #region SortOrder

        /// <summary>
        /// Gets or sets a user-defined value used to differentiate this item while sorting. 
        /// </summary>
        public virtual int SortOrder
        {
            get
            {
                return _sortOrder;
            }
            internal set
            {
                _sortOrder = value;
            }
        }
        #endregion //SortOrder

        #endregion //Public Properties

        #region Internal Properties


        #region ChildrenInternal

        internal List<PropertyGridPropertyItem> ChildrenInternal
        {
            get
            {
                // Starts with room for 10 children; the list still grows as needed.
                if (_childrenInternal == null)
                    _childrenInternal = new List<PropertyGridPropertyItem>(10);

                return _childrenInternal;
            }
        } 

        #endregion //ChildrenInternal

        #region Height

        internal double Height { get; set; } 

        #endregion //Height

        #region HeightIsActual

        internal bool HeightIsActual { get; set; } 

        #endregion //HeightIsActual

        #region IsDisplayable
        /// <summary>
        /// True only when every ancestor is expanded. A root item with no ParentItem is always
        /// displayable. The item's own IsExpanded is not considered.
        /// </summary>
        internal bool IsDisplayable
        {
            get
            {
                PropertyGridItem parentItem = this.ParentItem;

                while (parentItem != null)
                {
                    if (parentItem.IsExpanded == false)
                        return false;

                    parentItem = parentItem.ParentItem;
                }

                return true;
            }
        }
        #endregion //IsDisplayable

        #region IsDisplayableResolved
        internal bool IsDisplayableResolved
        {
            get
            {
                // Filtering is checked first. A filtered-out item is hidden even when all of its
                // ancestors are expanded.
                if (this.IsFilteredOut)
                    return false;
				
				if (this.IsDisplayable == false)
                    return false;

                return true;
            }
        } 
        #endregion //IsDisplayableResolved

        #region ItemType
        internal abstract ItemType ItemType { get; }
        #endregion //ItemType

        #region ParentItem
        /// <summary>
        /// Returns a reference to the parent <see cref="PropertyGridItem"/> to this instance, if any, otherwise null.
        /// </summary>
        internal PropertyGridItem ParentItem { get; set; } 
        #endregion //ParentItem

        #region ParentTreeListNode
        internal FlatItemList.PropertyGridItemNode ParentTreeListNode { get; set; } 
        #endregion //ParentTreeListNode

        #region TreeListNode
        internal FlatItemList.PropertyGridItemNode TreeListNode { get; set; } 
        #endregion //TreeListNode

        #region ItemFilterConditionEvaluator
        private ItemFilterConditionEvaluator ItemFilterConditionEvaluator
        {
            get
            {
                // Created on first use. A new evaluator is built after Dispose clears it.
                if (_itemFilterConditionEvaluator == null)
                    _itemFilterConditionEvaluator = new ItemFilterConditionEvaluator(this);

                return _itemFilterConditionEvaluator;
            }
        }
        #endregion //ItemFilterConditionEvaluator

        #endregion //Internal Properties

        #region Public Methods

        #region Deselect

        /// <summary>
        /// Deselects the item if it is currently selected. 
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> If the item is not currently selected, this no action will be taken.</para>
        /// </remarks>
        public void Deselect()
        {
            // Has no effect on an item that is filtered out or under a collapsed ancestor, even if
            // the grid still reports it as selected.
            if (this.IsDisplayableResolved && this.PropertyGrid.SelectedItem == this)
               this.PropertyGrid.SelectedItem = null;
        }
        #endregion //Deselect

        #region Select

        /// <summary>
        /// Selects this item. 
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> If the item is already selected, this method will take no action.</para>
        /// </remarks>
        public void Select()
        {
            // Hidden or filtered-out items cannot become the selection. The call is then silently
            // ignored.
            if (this.IsDisplayableResolved && this.PropertyGrid.SelectedItem != this)
                this.PropertyGrid.SelectedItem = this;
        }
        #endregion //Select

        #endregion //Public Methods

        #region Internal Methods

        #region ApplyFilterCondition

        internal void ApplyFilterCondition(Synetors.Windows.Controls.ICondition filterCondition)
        {
            // Only property items are filtered. Category items keep whatever IsFilteredOut value
            // they already had.
            if (this.ItemType == Synetors.Controls.Editors.ItemType.Property)
            {
                bool itemMatchesFilterCondition = this.GetIfItemMatchesCondition(filterCondition);

                // The cast is valid because ItemType is Property. ParentItem is dereferenced
                // without a check, so a list entry is expected to always have a parent.
                if (((PropertyGridPropertyItem)this).IsListEntry && this.ParentItem.IsDisplayableResolved &&
                    itemMatchesFilterCondition == false)
                {
                    // If both the list and the list entry are displayed and we are setting up
                    // a filter, don't allow the Value to be filtered out if it doesn't match the filter
                    // so that the list remains functional.
                    this.IsFilteredOut = false; 
                }
                else
                {
                    this.IsFilteredOut = !itemMatchesFilterCondition;
                }
            }   
        } 

        #endregion //ApplyFilterCondition

        #region GetIfItemMatchesCondition
        internal bool GetIfItemMatchesCondition(Synetors.Windows.Controls.ICondition filterCondition)
        {
            return this.ItemFilterConditionEvaluator.EvaluateFilterCondition(filterCondition);
        } 
        #endregion //GetIfItemMatchesCondition

        #region GetIsItemDescendant
        internal bool GetIsItemDescendant(PropertyGridItem item)
        {
            // Depth-first search over the whole subtree. The cost grows with the number of
            // descendants. Comparison is by reference.
            foreach (PropertyGridItem childItem in this.ChildrenInternal)
            {
                if (childItem == item)
                    return true;

                if (childItem.HasChildren && childItem.GetIsItemDescendant(item))
                    return true;
            }

            return false;
        } 
        #endregion //GetIsItemDescendant

        #region IsCompatibleWith
        internal virtual bool IsCompatibleWith(FrameworkElement element)
        {
            return false;
        }
        #endregion //IsCompatibleWith

        #endregion //Internal Methods

        #region Protected Methods

        #region OnIsExpandedChanged

        protected virtual void OnIsExpandedChanged(bool newValue)
        {
        } 
        #endregion //OnIsExpandedChanged

        #endregion //Protected Methods

        #region IDisposable Members

        public virtual void Dispose()
        {
            // Children are disposed before the list is dropped. This releases grandchildren
            // recursively.
            foreach (PropertyGridPropertyItem propertyItem in this.ChildrenInternal)
            {
                propertyItem.Dispose();
            }

            this.ChildrenInternal.Clear();
            // Setting the field to null after Clear lets ChildrenInternal create a fresh empty
            // list if it is used after disposal.
            _childrenInternal = null;
            _itemFilterConditionEvaluator = null;
        }
        #endregion //IDisposable Members
    }

    #region PropertyGridCategoryItem

    /// <summary>
    /// Represents a category that groups property items.
    /// </summary>
    public class PropertyGridCategoryItem : PropertyGridItem
    {
        #region Base Class Overrides

        #region Dispose

        /// <summary>
        /// Frees resources used by this <see cref="PropertyGridCategoryItem"/> instance.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion //Dispose

        #region IsCompatibleWith
        internal override bool IsCompatibleWith(FrameworkElement element)
        {
            // Only a category item view can host a category item. The base class matches no
            // element.
            return element is Primitives.PropertyGridCategoryItemView;
        }
        #endregion //IsCompatibleWith

        #region ItemType
        internal override ItemType ItemType
        {
            get
            {
                return Synetors.Controls.Editors.ItemType.Category;
            }
        }
        #endregion //ItemType

        #region OnIsExpandedChanged
        protected override void OnIsExpandedChanged(bool newValue)
        {
            if (newValue == false)
            {
                // The grid is notified only on collapse. Expanding just falls through to the base
                // hook.
                this.PropertyGrid.OnItemCollapsed(this);
            }

            base.OnIsExpandedChanged(newValue);
        } 

        #endregion //OnIsExpandedChanged

        #endregion //Base Class Overrides
    }

    #endregion //PropertyGridCategoryItem
}
