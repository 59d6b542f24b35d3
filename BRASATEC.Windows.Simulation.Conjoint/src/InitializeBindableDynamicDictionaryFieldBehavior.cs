/*
 * Builds a grid's columns from the member names of dynamic dictionary rows instead of from static
 * properties. When attached to a XamDataGridEx, the behavior listens for field layout
 * initialization. It reads the key set from the collection's ItemTemplate, from its first item, or
 * from the first DynamicObject of any other source. It then replaces the layout's fields with one
 * two-way, indexer-bound field per key. The four dependency properties are read inside that
 * handler, so changing them later affects only layouts initialized afterwards.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

using BRASATEC.Desktop.Wpf.Application;

using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;

using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// All work happens in FieldLayoutInitialized, which is subscribed in OnAttached and
    /// unsubscribed in OnDetaching.
    /// </summary>
    internal class InitializeBindableDynamicDictionaryFieldBehavior : Behavior<XamDataGridEx>
    {
        #region Dependency Properties

        public static readonly DependencyProperty EditorStyleProperty = DependencyProperty.Register(
            "EditorStyle", typeof(Style), typeof(InitializeBindableDynamicDictionaryFieldBehavior));

        public static readonly DependencyProperty FieldsUsingEditorStyleProperty = DependencyProperty.Register(
            "FieldsUsingEditorStyle", typeof(string), typeof(InitializeBindableDynamicDictionaryFieldBehavior),
            new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty CellValuePresenterStyleProperty = DependencyProperty.Register(
            "CellValuePresenterStyle", typeof(Style), typeof(InitializeBindableDynamicDictionaryFieldBehavior));

        /// <summary>
        /// When true, every generated field gets AllowEdit false; the default false leaves the
        /// generated fields editable.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register(
            "ReadOnly", typeof(bool), typeof(InitializeBindableDynamicDictionaryFieldBehavior), new FrameworkPropertyMetadata(false));

        public InitializeBindableDynamicDictionaryFieldBehavior()
        {
            this.EditorStyle = null;
        }

        public Style EditorStyle
        {
            get { return (Style)GetValue(EditorStyleProperty); }
            set { SetValue(EditorStyleProperty, value); }
        }

        public string FieldsUsingEditorStyle
        {
            get { return (string)GetValue(FieldsUsingEditorStyleProperty); }
            set { SetValue(FieldsUsingEditorStyleProperty, value); }
        }

        public Style CellValuePresenterStyle
        {
            get { return (Style)GetValue(CellValuePresenterStyleProperty); }
            set { SetValue(CellValuePresenterStyleProperty, value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        #endregion

        #region Construction and Destruction

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.FieldLayoutInitialized += FieldLayoutInitialized;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            this.AssociatedObject.FieldLayoutInitialized -= FieldLayoutInitialized;
        }

        #endregion

        #region Event Handlers

        private void FieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            var xamDataGridEx = sender as XamDataGridEx;
            if (xamDataGridEx == null || xamDataGridEx.DataSource == null)
            {
                return;
            }

            // Stays null when no key source is found, for example an empty
            // DynamicDictionaryCollection with no ItemTemplate, or a source whose first item is
            // not a DynamicObject.
            IList<string> dynamicDictionaryKeys = null;

            var dataSource = xamDataGridEx.DataSource;
            if (dataSource is DynamicDictionaryCollection)
            {
                var collection = dataSource as DynamicDictionaryCollection;
                // The ItemTemplate takes precedence over the first item, so columns can be built
                // even when the collection has no rows yet.
                if (collection.ItemTemplate != null)
                {
                    dynamicDictionaryKeys = collection.ItemTemplate.GetDynamicMemberNames().ToList();
                }
                else if (collection.Count() > 0)
                {
                    dynamicDictionaryKeys = collection.First().GetDynamicMemberNames().ToList();
                }
            }
            else
            {
                var dynamicDictionary = xamDataGridEx.DataSource.Cast<object>().FirstOrDefault() as DynamicObject;
                if (dynamicDictionary != null)
                {
                    dynamicDictionaryKeys = dynamicDictionary.GetDynamicMemberNames().ToList();
                }
            }

            // Without keys the handler returns before touching the layout and leaves e.Handled
            // unset.
            if (dynamicDictionaryKeys == null)
            {
                return;
            }
            // Null means every field gets EditorStyle, as when FieldsUsingEditorStyle is unset.
            // For "A|B" only keys A and B match, by exact and case-sensitive comparison.
            var editorStyleFields = EditorStyle == null ? null : FieldsUsingEditorStyle?.Split('|');

            // Existing fields are removed so the layout ends up with one field per key, in the
            // order the keys were returned.
            e.FieldLayout.Fields.Clear();
            foreach (var key in dynamicDictionaryKeys)
            {
                // The Selected key is never turned into a column.
                if (key == "Selected")
                {
                    continue;
                }

                // Every column defaults to string; only a DynamicDictionaryCollection source can
                // yield bool, decided by the key's value in the ItemTemplate or, failing that, the
                // first item.
                Type type = typeof(string);

                if (dataSource is DynamicDictionaryCollection)
                {
                    var collection = dataSource as DynamicDictionaryCollection;
                    var referenceDictionary = collection.ItemTemplate;
                    if (referenceDictionary == null && collection.Count() > 0)
                    {
                        referenceDictionary = collection.First();
                    }

                    if (referenceDictionary != null && referenceDictionary[key] is bool)
                    {
                        type = typeof(bool);
                    }
                }

                // The indexer path escapes ^ as ^^ and , as ^, because both are special inside a
                // WPF indexer path; a key a,b becomes the path [a^,b].
                var field = new Field
                {
                    Name = key,
                    Label = key,
                    BindingType = Synetors.Windows.DataPresenter.BindingType.UseAlternateBinding,
                    AlternateBinding = new Binding(string.Format("[{0}]", key.Replace("^", "^^").Replace(",", "^,"))) { Mode = BindingMode.TwoWay }, 
                    Width = new FieldLength(1.0, FieldLengthUnitType.Auto), 
                    DataType = type
                };
                field.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;

                // Bool cells write back on every value change and drop the enter-edit-on-click
                // action set just above.
                if (type == typeof(bool))
                {
                    field.Settings.DataItemUpdateTrigger = DataItemUpdateTrigger.OnCellValueChange;
                    field.Settings.CellClickAction = CellClickAction.Default;
                }

                if (EditorStyle != null)
                {
                    if (editorStyleFields == null || editorStyleFields.Contains(key))
                    {
                        field.EditorStyle = EditorStyle;
                    }
                }

                // Unlike EditorStyle, CellValuePresenterStyle has no per-field filter and goes to
                // every generated field.
                if (CellValuePresenterStyle != null)
                {
                    field.CellValuePresenterStyle = CellValuePresenterStyle;
                }

                field.Settings.AllowEdit = !ReadOnly;

                e.FieldLayout.Fields.Add(field);
            }

            // Marked handled only after the fields have been rebuilt; the early returns above
            // leave it unhandled.
            e.Handled = true;
        }

        #endregion

    }
}
