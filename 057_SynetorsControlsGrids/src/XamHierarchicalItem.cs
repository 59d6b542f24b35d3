/*
 * Shows an OLAP hierarchical item as a templated control whose visual state in the ItemTypeStates
 * group follows the item's type. The HierarchicalItem dependency property holds the item. A change
 * to that property and the application of a template both call SwitchState, which maps ItemType to
 * the state of the same name through VisualStateManager. Calling it again from OnApplyTemplate
 * means a state chosen before the template was applied is set once more when the template's states
 * exist.
 */
using System.Windows.Controls;
using System.Windows;
using Synetors.Olap;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Each state named here has a matching case in SwitchState; a template must define them under
    /// ItemTypeStates for GoToState to find them.
    /// </summary>
    [TemplateVisualState(Name = "Cube", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Dimension", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Measure", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Group", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "UserDefinedHierarchy", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "SystemEnabledHierarchy", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "ParentChildHierarchy", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level1", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level2", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level3", GroupName = "ItemTypeStates") ]
    [TemplateVisualState(Name = "Level4", GroupName = "ItemTypeStates") ]
    [TemplateVisualState(Name = "Level5", GroupName = "ItemTypeStates")]
    [System.ComponentModel.DesignTimeVisible(false)]
    public class XamHierarchicalItem : Control
    {
        /// <summary>
        /// Registers the HierarchicalItem property with its change callback and points the default
        /// style key at this type, so the theme style for this control is used.
        /// </summary>
        static XamHierarchicalItem()
        {
            HierarchicalItemProperty = DependencyProperty.Register("HierarchicalItem", typeof(HierarchicalItem), typeof(XamHierarchicalItem), new PropertyMetadata(HierarchicalItemChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamHierarchicalItem), new FrameworkPropertyMetadata(typeof(XamHierarchicalItem)));
        }

        public XamHierarchicalItem()
        {
        }

        /// <summary>
        /// The null initializer runs before the static constructor body, so the property registered
        /// there is the value this field ends up holding.
        /// </summary>
        public static readonly DependencyProperty HierarchicalItemProperty = null;
        public HierarchicalItem HierarchicalItem
        {
            get
            {
                return (HierarchicalItem)GetValue(HierarchicalItemProperty);
            }
            set
            {
                SetValue(HierarchicalItemProperty, value);
            }
        }

        /// <summary>
        /// The cast guards against other owners; SwitchState reads the new value back through the
        /// property getter, not from the event arguments.
        /// </summary>
        private static void HierarchicalItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamHierarchicalItem hierarchicalItem = obj as XamHierarchicalItem;
            if (hierarchicalItem != null)
            {
                hierarchicalItem.SwitchState();
            }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            SwitchState();
        }


        /// <summary>
        /// With no item set, nothing happens and the control keeps its previous state; an ItemType
        /// without a case below also leaves the state unchanged. For example, an item of type
        /// Level3 moves the control to the Level3 state with transitions enabled.
        /// </summary>
        private void SwitchState()
        {
            if (HierarchicalItem == null)
            {
                return;
            }

            switch (HierarchicalItem.ItemType)
            {
                case ItemTypes.Cube:
                    VisualStateManager.GoToState(this, "Cube", true);
                    break;

                case ItemTypes.Measure:
                    VisualStateManager.GoToState(this, "Measure", true);
                    break;

                case ItemTypes.Dimension:
                    VisualStateManager.GoToState(this, "Dimension", true);
                    break;

                case ItemTypes.Group:
                    VisualStateManager.GoToState(this, "Group", true);
                    break;

                case ItemTypes.UserDefinedHierarchy:
                    VisualStateManager.GoToState(this, "UserDefinedHierarchy", true);
                    break;

                case ItemTypes.SystemEnabledHierarchy:
                    VisualStateManager.GoToState(this, "SystemEnabledHierarchy", true);
                    break;

                case ItemTypes.ParentChildHierarchy:
                    VisualStateManager.GoToState(this, "ParentChildHierarchy", true);
                    break;

                case ItemTypes.Level1:
                    VisualStateManager.GoToState(this, "Level1", true);
                    break;

                case ItemTypes.Level2:
                    VisualStateManager.GoToState(this, "Level2", true);
                    break;

                case ItemTypes.Level3:
                    VisualStateManager.GoToState(this, "Level3", true);
                    break;

                case ItemTypes.Level4:
                    VisualStateManager.GoToState(this, "Level4", true);
                    break;

                case ItemTypes.Level5:
                    VisualStateManager.GoToState(this, "Level5", true);
                    break;
            }
        }     
    }
}
