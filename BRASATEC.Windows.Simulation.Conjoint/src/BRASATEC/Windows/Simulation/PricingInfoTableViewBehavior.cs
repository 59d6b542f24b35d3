/*
 * A WPF behavior for XamDataGridEx that rebuilds the grid's columns each time a field layout is
 * initialized, using the dynamic member names of the bound items. It takes those names from the
 * ItemTemplate of a DynamicDictionaryCollection, or else from that collection's first item, or
 * else from the first item of any other source if that item is a DynamicObject. Every name except
 * "Selected" becomes a string column bound through an indexer path. The three configurable keys
 * get the fixed labels "Cost", "Price" and "Base Price" and optional header styles. Base price and
 * every unmatched column are set read-only, while cost and price leave AllowEdit unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using System.Dynamic;

using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.DataPresenter;

using Synetors.Windows;

using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation;

using BRASATEC.Windows.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation
{
    internal class PricingInfoTableViewBehavior : System.Windows.Interactivity.Behavior<XamDataGridEx>
    {
        /// <summary>
        /// Member name that is shown under the label "Cost". It is matched against each dynamic
        /// member name with ordinal string equality, and defaults to "COST@INTERNAL".
        /// </summary>
        public static readonly System.Windows.DependencyProperty CostColumnKeyProperty =
            System.Windows.DependencyProperty.Register("CostColumnKey", 
                                            typeof(string), 
                                            typeof(PricingInfoTableViewBehavior),
                                            new PropertyMetadata("COST@INTERNAL"));

        /// <summary>
        /// Member name that is shown under the label "Price", defaulting to "PRICE@INTERNAL". It is
        /// only checked when a name did not already match CostColumnKey.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PriceColumnKeyProperty =
            System.Windows.DependencyProperty.Register("PriceColumnKey",
                                            typeof(string),
                                            typeof(PricingInfoTableViewBehavior),
                                            new PropertyMetadata("PRICE@INTERNAL"));

        /// <summary>
        /// Member name shown as the read-only "Base Price" column, defaulting to
        /// "BASEPRICE@INTERNAL". It is checked after the cost and price keys.
        /// </summary>
        public static readonly System.Windows.DependencyProperty BasePriceColumnKeyProperty =
            System.Windows.DependencyProperty.Register("BasePriceColumnKey",
                                            typeof(string),
                                            typeof(PricingInfoTableViewBehavior),
                                            new PropertyMetadata("BASEPRICE@INTERNAL"));


        /// <summary>
        /// Header style applied to both the price and the base price columns. When it is null,
        /// those headers keep the grid's own label style.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PriceColumnLabelPresenterStyleProperty =
            System.Windows.DependencyProperty.Register("PriceColumnLabelPresenterStyle",
                                            typeof(System.Windows.Style),
                                            typeof(PricingInfoTableViewBehavior),
                                            new PropertyMetadata(null));

        /// <summary>
        /// Header style applied only to the cost column. When it is null, the cost header keeps the
        /// grid's own label style.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CostColumnLabelPresenterStyleProperty =
            System.Windows.DependencyProperty.Register("CostColumnLabelPresenterStyle",
                                            typeof(System.Windows.Style),
                                            typeof(PricingInfoTableViewBehavior),
                                            new PropertyMetadata(null));

        public string CostColumnKey
        {
            get { return (string)GetValue(CostColumnKeyProperty); }
            set { SetValue(CostColumnKeyProperty, value); }
        }

        public string PriceColumnKey
        {
            get { return (string)GetValue(PriceColumnKeyProperty); }
            set { SetValue(PriceColumnKeyProperty, value); }
        }

        public string BasePriceColumnKey
        {
            get { return (string)GetValue(BasePriceColumnKeyProperty); }
            set { SetValue(BasePriceColumnKeyProperty, value); }
        }

        public Style PriceColumnLabelPresenterStyle
        {
            get { return (Style)GetValue(PriceColumnLabelPresenterStyleProperty); }
            set { SetValue(PriceColumnLabelPresenterStyleProperty, value); }
        }

        public Style CostColumnLabelPresenterStyle
        {
            get { return (Style)GetValue(CostColumnLabelPresenterStyleProperty); }
            set { SetValue(CostColumnLabelPresenterStyleProperty, value); }
        }

        /// <summary>
        /// The handler only sees layouts initialized after the behavior is attached.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.FieldLayoutInitialized += FieldLayoutInitialized;
        }

        /// <summary>
        /// Unsubscribing keeps the grid from calling into a behavior that has been detached.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.FieldLayoutInitialized -= FieldLayoutInitialized;
        }

        /// <summary>
        /// Replaces every field in the new layout with one field per dynamic member name, keeping
        /// the order the names are returned in. It returns early and leaves the layout untouched
        /// when there is no grid, no data source, or no member names can be found.
        /// </summary>
        private void FieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            var grid = sender as XamDataGridEx;
            // Without a data source there are no names to build columns from, so the grid's own
            // layout is left as it is.
            if (grid == null || grid.DataSource == null)
                return;
            
            List<string> properties = null;

            var collection = grid.DataSource;
            // A DynamicDictionaryCollection is checked for an ItemTemplate first. This lets the
            // columns be built even when the collection has no items yet.
            if (collection is Desktop.Wpf.Application.DynamicDictionaryCollection)
            {
                // Get the item template
                var sourcecollection = (collection as Desktop.Wpf.Application.DynamicDictionaryCollection);
                if (sourcecollection.ItemTemplate != null)
                {
                    // The order of these names becomes the left-to-right order of the columns.
                    properties = sourcecollection.ItemTemplate.GetDynamicMemberNames().ToList();
                }
                else if (sourcecollection.Count() > 0)
                {
                    properties = sourcecollection.First().GetDynamicMemberNames().ToList();
                }
            }
            else
            {
                // Only the first item is examined. An empty source, or a first item that is not a
                // DynamicObject, leaves properties null.
                DynamicObject template = grid.DataSource
                                            .Cast<object>()
                                            .FirstOrDefault() as DynamicObject;
                if (template != null)
                {
                    properties = template.GetDynamicMemberNames().ToList();
                }
            }

            // A null here means neither branch found a name source, so the existing fields are
            // kept.
            if (properties == null)
                return;

            // Clearing first ensures that only the fields built below appear in the layout.
            e.FieldLayout.Fields.Clear();

            foreach (var property in properties)
            {
                // The "Selected" member never gets a column.
                if (property == "Selected")
                    continue;

                Field field = null;

                // The keys are tested in the order cost, price, base price, so the first match
                // wins. For example, if PriceColumnKey is set to the same value as CostColumnKey,
                // that column is labeled "Cost".
                if (property == CostColumnKey)
                {
                    // The indexer path escapes "^" before ",", because both characters are special
                    // inside a WPF property-path indexer. For example, the key "a,b^c" becomes the
                    // path "[a^,b^^c]". Doing the comma replacement first would have its inserted
                    // "^" doubled again.
                    field = new Field()
                    {
                        Name = property,
                        Label = "Cost",
                        BindingType = BindingType.UseAlternateBinding,
                        AlternateBinding = new System.Windows.Data.Binding(string.Format("[{0}]", 
                                            property.Replace("^", "^^")// Replace each "^" with two "^"s
                                            .Replace(",", "^,")// Replace each "," with "^,"
                                            )) { Mode = System.Windows.Data.BindingMode.TwoWay },
                        Width = new Synetors.Windows.DataPresenter.FieldLength(1, FieldLengthUnitType.Star),
                        DataType = typeof(string)
                    };
                    if (CostColumnLabelPresenterStyle != null)
                        field.Settings.LabelPresenterStyle = CostColumnLabelPresenterStyle;
                }
                else if (property == PriceColumnKey)
                {
                    field = new Field()
                    {
                        Name = property,
                        Label = "Price",
                        BindingType = BindingType.UseAlternateBinding,
                        AlternateBinding = new System.Windows.Data.Binding(string.Format("[{0}]",
                                            property.Replace("^", "^^")// Replace each "^" with two "^"s
                                            .Replace(",", "^,")// Replace each "," with "^,"
                                            )) { Mode = System.Windows.Data.BindingMode.TwoWay },
                        Width = new Synetors.Windows.DataPresenter.FieldLength(1, FieldLengthUnitType.Star),
                        DataType = typeof(string)
                    };
                    if (PriceColumnLabelPresenterStyle != null)
                        field.Settings.LabelPresenterStyle = PriceColumnLabelPresenterStyle;
                }
                else if (property == BasePriceColumnKey)
                {
                    // Base price reuses PriceColumnLabelPresenterStyle and is explicitly made
                    // read-only, even though its binding is TwoWay.
                    field = new Field()
                    {
                        Name = property,
                        Label = "Base Price",
                        BindingType = BindingType.UseAlternateBinding,
                        AlternateBinding = new System.Windows.Data.Binding(string.Format("[{0}]",
                                            property.Replace("^", "^^")// Replace each "^" with two "^"s
                                            .Replace(",", "^,")// Replace each "," with "^,"
                                            )) { Mode = System.Windows.Data.BindingMode.TwoWay },
                        Width = new Synetors.Windows.DataPresenter.FieldLength(1, FieldLengthUnitType.Star),
                        DataType = typeof(string),
                        AllowEdit = false
                    };
                    if (PriceColumnLabelPresenterStyle != null)
                        field.Settings.LabelPresenterStyle = PriceColumnLabelPresenterStyle;
                }
                else
                {
                    // Unmatched members use their raw name as the header and are read-only.
                    field = new Field()
                    {
                        Name = property,
                        Label = property,
                        BindingType = BindingType.UseAlternateBinding,
                        AlternateBinding = new System.Windows.Data.Binding(string.Format("[{0}]",
                                            property.Replace("^", "^^")// Replace each "^" with two "^"s
                                            .Replace(",", "^,")// Replace each "," with "^,"
                                            )) { Mode = System.Windows.Data.BindingMode.TwoWay },
                        Width = new Synetors.Windows.DataPresenter.FieldLength(1, FieldLengthUnitType.Star),
                        DataType = typeof(string),
                        AllowEdit = false
                    };
                }
                // Star sizing for both width and height gives every column an equal share of the
                // available space.
                field.Height = new FieldLength(1, FieldLengthUnitType.Star);
                // A click enters edit mode only on fields that allow editing. Here that leaves
                // cost and price, since every other branch sets AllowEdit to false.
                field.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;
                e.FieldLayout.Fields.Add(field);
            }

            // Handled is set only after the fields have been replaced, and never on the
            // early-return paths.
            e.Handled = true;
        }
    }
}
