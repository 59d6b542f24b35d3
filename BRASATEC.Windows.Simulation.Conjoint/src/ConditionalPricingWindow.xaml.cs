/*
 * Modal window whose grid columns are discovered at runtime from the dynamic member names of the
 * first data row. The constructor caches the numeric and read-only styles. When a grid initialises
 * its field layout, the handler replaces the generated fields with one column per member, except
 * "Selected", and sets editability by column name. A boolean in the grid's Tag decides whether
 * "Displayed Text" can be edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Dynamic;


using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

using Synetors.Windows;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.Controls;
using Synetors.Windows.Editors;

using BRASATEC.Desktop.Wpf.Application;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ConditionalPricingWindow : ModalWindowBase
    {
        /// <summary>
        /// Cached in the constructor because the fields are created in code later. FindResource
        /// throws if either key is missing; "StandardNumericEditorStyle" is registered by
        /// SimulatorApp at startup.
        /// </summary>
        Style numericstyle, readonlystyle;

        public ConditionalPricingWindow()
        {
            InitializeComponent();

            // Capture the style, because we discover the fields at runtime.
            numericstyle = (Style)FindResource("StandardNumericEditorStyle");
            readonlystyle = (Style)FindResource("CellValuePresenterReadOnlyStyle");
        }

        private void DataPresenterBase_OnFieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            XamDataGridEx grid = sender as XamDataGridEx;
            if (grid == null)
            {
                throw new Exception("Could not initialize columns.");
            }

            UIServices.SetBusyState();

            // Only the first record is inspected, so every row is assumed to expose the same
            // members. An empty source returns here and leaves the grid's own layout untouched.
            DynamicObject obj = grid.DataSource.Cast<object>().FirstOrDefault() as DynamicObject;
            if (obj == null)
            {
                return;
            }

            // The grid's Tag must hold a bool, or this cast throws.
            bool isreadonly = (bool)grid.Tag;

            // Dynamically add the columns.
            List<string> columnnames = obj.GetDynamicMemberNames().ToList();
            e.FieldLayout.Fields.Clear();
            foreach (string columnname in columnnames)
            {
                if (columnname == "Selected")
                {
                    continue;
                }

                Field column = new Field()
                {
                    Name = columnname,
                    Label = columnname,
                    BindingType = BindingType.UseAlternateBinding,
                    AlternateBinding = new Binding(string.Format("[{0}]", columnname.Replace("^", "^^").Replace(",", "^,"))) { Mode = BindingMode.TwoWay },
                    Width = new FieldLength(1, FieldLengthUnitType.Auto)
                };

                if (columnname == "Displayed Text")
                {
                    column.DataType = typeof(string);
                    if (isreadonly)
                    {
                        column.Settings.AllowEdit = false;
                        column.CellValuePresenterStyle = readonlystyle;
                    }
                }
                else if (columnname == "Value")
                {
                    // The value stays a string in the data but is edited through the shared
                    // numeric editor style, so it is shown and typed in the application culture's
                    // number format.
                    column.DataType = typeof(string);
                    column.Settings.EditAsType = typeof(string);
                    column.Settings.EditorStyle = numericstyle;
                }
                else
                {
                    // Every other member is a read-only label column, and these columns share the
                    // remaining width through star sizing.
                    column.DataType = typeof(string);
                    column.Settings.AllowEdit = false;
                    column.CellValuePresenterStyle = readonlystyle;
                    column.Width = new FieldLength(1, FieldLengthUnitType.Star);
                }
                column.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;

                e.FieldLayout.Fields.Add(column);
            }
        }
    }
}
