using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Represents a group of items in the FieldChooser control.  This control contains a <see cref="FieldChooserItem"/> for each of the items in the group.
    /// </summary>
    /// <remarks>
    /// The FieldChooserGroup organizes items in a <see cref="Synetors.Controls.Grids.FieldChooser"/>.  Each group contains items of a particular
    /// type corresponding to the value of the <see cref="ChooserGroupType"/> property.
    /// </remarks>
    public class FieldChooserGroup : ItemsControl
    {
        #region Members

        /// <summary>
        /// Identifies the HeaderTemplate dependency property.
        /// </summary>
        /// <seealso cref="HeaderTemplate"/>
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
            "HeaderTemplate",
            typeof(DataTemplate),
            typeof(FieldChooserGroup),
            null);

        /// <summary>
        /// Identifies the Header dependency property.
        /// </summary>
        /// <seealso cref="Header"/>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(object),
            typeof(FieldChooserGroup),
            null);

        #endregion Members

        #region Constructor

        /// <summary>
        /// Creates a new instance of a FieldChooserGroup control.
        /// </summary>
        protected internal FieldChooserGroup(ChooserGroupType groupType)
        {
            // Setting DefaultStyleKey makes the theme style for FieldChooserGroup apply instead of
            // the one inherited from ItemsControl.
            DefaultStyleKey = typeof(FieldChooserGroup);
            // GroupType has a private setter, so it is fixed at construction. VerifyItemIsSelected
            // therefore always checks the same pivot area for this group's items.
            this.GroupType = groupType;
        }

        #endregion Constructor

        #region Properties

        #region Public Properties

        #region GroupType

        /// <summary>
        /// Gets the type of the FieldChooserGroup.
        /// </summary>
        /// <value>
        /// A value of the <see cref="ChooserGroupType"/> enumeration that indicates the type of the FieldChooserGroup.
        /// </value>
        /// <seealso cref="ChooserGroupType"/>
        /// <seealso cref="Synetors.Controls.Grids.FieldChooser"/>
        public ChooserGroupType GroupType
        {
            get;
            private set;
        }

        #endregion GroupType

        #region Header

        /// <summary>
        /// Gets or sets the data used to label the FieldChooserGroup.
        /// </summary>
        /// <value>
        /// The object identifying the FieldChooserGroup label. The default is <b>null</b>.
        /// </value>
        /// <seealso cref="HeaderTemplate"/>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        #endregion Header

        #region HeaderTemplate

        /// <summary>
        /// Gets or sets a DataTemplate that defines the visualization and layout of the FieldChooserGroup label.
        /// </summary>
        /// <value>
        /// A DataTemplate that defines the visualization and layout of the FieldChooserGroup label.
        /// </value>
        /// <seealso cref="Header"/>
        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        #endregion HeaderTemplate

        #region FieldChooser

        /// <summary>
        /// Gets the FieldChooser that created this FieldChooserGroup.
        /// </summary>
        /// <value>
        /// A reference to the FieldChooser that created this FieldChooserGroup.
        /// </value>
        public FieldChooser FieldChooser
        {
            get;
            internal set;
        }

        #endregion FieldChooser

        #endregion Public Properties

        #endregion Properties

        #region Event Handlers

        #region ItemsControl

        /// <summary>
        /// Determines if a specified item is its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns><b>true</b> if the item is a FieldChooserItem, <b>false</b> if not.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already FieldChooserItem instances are hosted directly. Any other
            // item gets a container from GetContainerForItemOverride.
            return item is FieldChooserItem;
        }

        /// <summary>
        /// Creates an instance of a FieldChooserItem.
        /// </summary>
        /// <returns>The FieldChooserItem to create.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new FieldChooserItem();
        }

        /// <summary>
        /// Prepares the specified FieldChooserItem to execute as an item.
        /// </summary>
        /// <param name="element">The FieldChooserItem to prepare.</param>
        /// <param name="item">The item in the FieldChooserGroup to which the FieldChooserItem corresponds.</param>
        /// <seealso cref="ItemsControl.PrepareContainerForItemOverride"/>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The cast holds because the two overrides above only ever produce FieldChooserItem
            // containers.
            FieldChooserItem fieldChooserItem = (FieldChooserItem)element;
            // ChooserGroup is set before anything else. VerifyItemIsSelected returns early while
            // it is null.
            fieldChooserItem.ChooserGroup = this;

            // Bindings are made only for data items. An item that is its own container has no
            // separate source, and a null item has no members.
            if (item != fieldChooserItem && item != null)
            {
                // FieldChooser must be set before items are prepared. With an empty path no
                // binding is made, and FieldUniqueName stays null.
                if (! String.IsNullOrEmpty(this.FieldChooser.FieldUniqueNameMemberPath))
                {
                    Binding bindingFieldUniqueName = new Binding(this.FieldChooser.FieldUniqueNameMemberPath);
                    bindingFieldUniqueName.Source = item;
                    fieldChooserItem.SetBinding(FieldChooserItem.FieldUniqueNameProperty, bindingFieldUniqueName);
                }

                // With an empty path FieldOrdinal keeps its default of -1.
                if (!String.IsNullOrEmpty(this.FieldChooser.FieldOrdinalMemberPath))
                {
                    Binding bindingFieldOrdinal = new Binding(this.FieldChooser.FieldOrdinalMemberPath);
                    bindingFieldOrdinal.Source = item;
                    fieldChooserItem.SetBinding(FieldChooserItem.FieldOrdinalProperty, bindingFieldOrdinal);
                }
            }

            base.PrepareContainerForItemOverride(element, item);
        }

        /// <summary>
        /// Cleans up the specified FieldChooserItem to execute as an item.
        /// </summary>
        /// <param name="element">The FieldChooserItem to clear.</param>
        /// <param name="item">The item in the FieldChooserGroup to which the FieldChooserItem corresponds.</param>
        /// <seealso cref="ItemsControl.ClearContainerForItemOverride"/>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            FieldChooserItem fieldChooserItem = (FieldChooserItem)element;

            // These conditions match the ones in PrepareContainerForItemOverride, so only values
            // that were bound there get cleared.
            if (item != fieldChooserItem && item != null)
            {
                if (!String.IsNullOrEmpty(this.FieldChooser.FieldUniqueNameMemberPath))
                {
                    fieldChooserItem.ClearValue(FieldChooserItem.FieldUniqueNameProperty);
                }

                if (!String.IsNullOrEmpty(this.FieldChooser.FieldOrdinalMemberPath))
                {
                    fieldChooserItem.ClearValue(FieldChooserItem.FieldOrdinalProperty);
                }
            }

            // The group is detached last, so a recycled container does not keep pointing at this
            // group.
            fieldChooserItem.ChooserGroup = null;
        }

        #endregion ItemsControl

        #endregion Event Handlers
    }
}
