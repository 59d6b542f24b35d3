/*
 * Builds a grid's columns at run time from the dynamic member names of its data source. On attach
 * it subscribes to field-layout initialization and data-source change. A data-source change clears
 * the default layout's fields. Field-layout initialization queues a pass on the dispatcher that
 * reads member names and replaces the layout's fields with one two-way bound field per name. The
 * pass reads EditorStyle, FieldsUsingEditorStyle, CellValuePresenterStyle and ReadOnly when it
 * runs, so later changes to them reach only layouts built afterwards.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Linq;
    using System.Windows;
    using Application;
    using Synetors.Windows.DataPresenter;
    using Synetors.Windows.DataPresenter.Events;
    using Synetors.Windows.Editors;
    using System.Windows.Interactivity;

    #region Code Coverage

    [ExcludeFromCodeCoverage]
    #endregion
    public class InitializeBindableDynamicDictionaryFieldBehavior : Behavior<XamDataGridEx>
    {
        /// <summary>
        /// Stores an explicit local null. That is also the default of a reference-type property
        /// registered without metadata, so EditorStyle starts out unset either way.
        /// </summary>
        public InitializeBindableDynamicDictionaryFieldBehavior()
        {
            EditorStyle = null;
        }

        public static readonly DependencyProperty EditorStyleProperty =
            DependencyProperty.Register("EditorStyle", typeof(Style), typeof(InitializeBindableDynamicDictionaryFieldBehavior));

        public Style EditorStyle
        {
            get { return (Style)GetValue(EditorStyleProperty); }
            set { SetValue(EditorStyleProperty, value); }
        }

        /// <summary>
        /// Pipe-separated field names that limit EditorStyle, for example "Name|Age" styles only
        /// those two fields; the names must match member names exactly.
        /// </summary>
        public static readonly DependencyProperty FieldsUsingEditorStyleProperty =
            DependencyProperty.Register(
                "FieldsUsingEditorStyle",
                typeof(string),
                typeof(InitializeBindableDynamicDictionaryFieldBehavior),
                new FrameworkPropertyMetadata(null));

        public string FieldsUsingEditorStyle
        {
            get { return (string)GetValue(FieldsUsingEditorStyleProperty); }
            set { SetValue(FieldsUsingEditorStyleProperty, value); }
        }

        public static readonly DependencyProperty CellValuePresenterStyleProperty =
            DependencyProperty.Register(
                "CellValuePresenterStyle",
                typeof(Style),
                typeof(InitializeBindableDynamicDictionaryFieldBehavior));

        public Style CellValuePresenterStyle
        {
            get { return (Style)GetValue(CellValuePresenterStyleProperty); }
            set { SetValue(CellValuePresenterStyleProperty, value); }
        }

        /// <summary>
        /// When true, every generated field gets AllowEdit false; the default is false, so fields
        /// are editable.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register("ReadOnly", typeof(bool), typeof(InitializeBindableDynamicDictionaryFieldBehavior), new FrameworkPropertyMetadata(false));

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.FieldLayoutInitialized += FieldLayoutInitialized;
            AssociatedObject.DataSourceChanged += DataSourceChanged;
        }

        #region AssociatedObject Events

        private void FieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            // Queued rather than run inline, so the fields are built after this handler returns;
            // the captured e and sender are used when the queued work runs.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                var grid = sender as XamDataGridEx;
                // A sender that is not a XamDataGridEx, or a grid with no data source, leaves the
                // current fields untouched.
                if (grid?.DataSource == null) return;
                var propertyNames = default(List<string>);
                var dataSource = grid.DataSource;
                // Names come from ItemTemplate when one is set, otherwise from the first item; an
                // empty collection with no template leaves propertyNames null.
                if (dataSource is DynamicDictionaryCollection)
                {
                    var dynamicDictionaryCollection = dataSource as DynamicDictionaryCollection;
                    if (dynamicDictionaryCollection.ItemTemplate != null)
                    {
                        propertyNames = dynamicDictionaryCollection.ItemTemplate.GetDynamicMemberNames().ToList();
                    }
                    else if (dynamicDictionaryCollection.Any())
                    {
                        propertyNames = dynamicDictionaryCollection.First().GetDynamicMemberNames().ToList();
                    }
                }
                else
                {
                    // For any other source, names are read only when its first item is a
                    // DynamicObject; otherwise nothing is rebuilt.
                    var sampleItem = grid.DataSource.Cast<object>().FirstOrDefault() as DynamicObject;
                    if (sampleItem != null)
                    {
                        propertyNames = sampleItem.GetDynamicMemberNames().ToList();
                    }
                }
                // Without names the method returns before clearing, so the layout keeps whatever
                // fields it already had.
                if (propertyNames == null) return;
                var editorStyleFields = default(string[]);
                if (EditorStyle != null)
                {
                    // The names are split on '|'. When FieldsUsingEditorStyle is null the list
                    // stays null, so every field gets the style.
                    editorStyleFields = FieldsUsingEditorStyle?.Split('|');
                }
                // Clearing first keeps the layout to exactly the generated fields.
                e.FieldLayout.Fields.Clear();
                foreach (var propertyName in propertyNames)
                {
                    // A member named "Selected" never becomes a column.
                    if (propertyName == "Selected") continue;
                    // Columns default to string; only DynamicDictionaryCollection sources can
                    // yield bool, and only when the template or first item holds a bool under that
                    // name.
                    var type = typeof(string);
                    if (dataSource is DynamicDictionaryCollection)
                    {
                        var dynamicDictionaryCollection = dataSource as DynamicDictionaryCollection;
                        var itemSource = dynamicDictionaryCollection.ItemTemplate;
                        if (itemSource == null && dynamicDictionaryCollection.Any())
                        {
                            itemSource = dynamicDictionaryCollection.First();
                        }
                        if (itemSource != null && itemSource[propertyName] is bool)
                        {
                            type = typeof(bool);
                        }
                    }
                    var field = new Field
                    {
                        Name = propertyName,
                        Label = propertyName,
                        BindingType = BindingType.UseAlternateBinding,
                        AlternateBinding = new System.Windows.Data.Binding(string.Format("[{0}]", propertyName.Replace("^", "^^").Replace(",", "^,"))) { Mode = System.Windows.Data.BindingMode.TwoWay },
                        Width = new FieldLength(1, FieldLengthUnitType.Auto),
                        DataType = type
                    };

                    // Other fields enter edit mode on click. Bool fields go back to the default
                    // click action and write to the item on each value change, so a toggled check
                    // box reaches the data item at once.
                    field.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;
                    if (type == typeof(bool))
                    {
                        field.Settings.DataItemUpdateTrigger = DataItemUpdateTrigger.OnCellValueChange;
                        field.Settings.CellClickAction = CellClickAction.Default;
                    }

                    if (EditorStyle != null)
                    {
                        // A null list (no FieldsUsingEditorStyle) styles every field.
                        if (editorStyleFields == null || editorStyleFields.Contains(propertyName))
                        {
                            field.EditorStyle = EditorStyle;
                        }
                    }
                    // Unlike EditorStyle, this style goes to every field with no name filter.
                    if (CellValuePresenterStyle != null)
                    {
                        field.CellValuePresenterStyle = CellValuePresenterStyle;
                    }
                    field.Settings.AllowEdit = !ReadOnly;
                    e.FieldLayout.Fields.Add(field);
                }
                // Handled is set on the captured args only after the queued pass has run.
                e.Handled = true;
                Trace.WriteLine("Field Layouts Initialized");
            }));
        }

        /// <summary>
        /// Removes the previous source's columns from the default layout when the data source
        /// changes.
        /// </summary>
        private void DataSourceChanged(object sender, System.EventArgs e)
        {
            (sender as Synetors.Windows.DataPresenter.XamDataGrid)
                ?.DefaultFieldLayout
                ?.Fields
                ?.Clear();
        }

        #endregion

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Removes both handlers added in OnAttached, so a detached behavior no longer changes
            // the grid's fields.
            AssociatedObject.FieldLayoutInitialized -= FieldLayoutInitialized;
            AssociatedObject.DataSourceChanged -= DataSourceChanged;
        }
    }
}
