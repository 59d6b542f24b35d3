/*
 * Creates a DataField for a property of T from the property's name and type, then overlays
 * settings read from its DataAnnotations attributes, including inherited ones. Display,
 * DisplayFormat, Editable and Timestamp attributes are read in that order, so later groups can
 * overwrite fields set by earlier ones. Within one group, if several attributes are found, the
 * last one read wins.
 */
using System.Linq;
using System.Reflection;
using System.Xaml;
using System.Windows.Markup;
using Synetors.Data;

namespace Synetors.Data
{
    /// <summary>
    /// This class is used to create <see cref="Synetors.Data.DataField"/> and <see cref="Synetors.Data.DataRecord"/> instances.
    /// </summary>
    /// <typeparam name="T">The type used to create these instances.</typeparam>
    public class AnnotationsDataManager<T> : DataManager<T>
    {
        protected override DataField GenerateDataField(System.Reflection.PropertyInfo info)
        {
            var dataField = new DataField(info.Name, info.PropertyType);
            var displayAttribs = info.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), true);
            if (displayAttribs != null && displayAttribs.Any())
            {
                foreach (System.ComponentModel.DataAnnotations.DisplayAttribute attrib in displayAttribs)
                {
                    // AutoGenerate and Order change only when the attribute sets them explicitly,
                    // since the getters return null otherwise; DisplayName and GroupName are
                    // always assigned and can become null when the attribute leaves them unset.
                    bool? autogen = attrib.GetAutoGenerateField();
                    if (autogen != null)
                        dataField.AutoGenerate = autogen.Value;
                    dataField.DisplayName = attrib.GetShortName();
                    dataField.GroupName = attrib.GetGroupName();
                    int? order = attrib.GetOrder();
                    if (order != null)
                        dataField.Order = order.Value;
                }
            }

            var displayFormatAttribs = info.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayFormatAttribute), true);
            if (displayFormatAttribs != null && displayFormatAttribs.Any())
            {
                foreach (System.ComponentModel.DataAnnotations.DisplayFormatAttribute attrib in displayFormatAttribs)
                {
                    // All four values are copied as they stand, so an attribute that sets only
                    // DataFormatString still applies its defaults to the others, for example
                    // ConvertEmptyStringToNull as true.
                    dataField.ApplyFormatStringInEditMode = attrib.ApplyFormatInEditMode;
                    dataField.ConvertEmptyStringToNull = attrib.ConvertEmptyStringToNull;
                    dataField.FormatString = attrib.DataFormatString;
                    dataField.NullDisplayText = attrib.NullDisplayText;
                }
            }

            var editableAttribs = info.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.EditableAttribute), true);
            if (editableAttribs != null && editableAttribs.Any())
            {
                foreach (System.ComponentModel.DataAnnotations.EditableAttribute attrib in editableAttribs)
                {
                    dataField.AllowEdit = attrib.AllowEdit;
                    // The attribute's AllowInitialValue decides whether the field can be edited
                    // when a new record is being added.
                    dataField.AllowEditingForAddNew = attrib.AllowInitialValue;
                }
            }

            var timestampAttribs = info.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.TimestampAttribute), true);
            if( timestampAttribs != null && timestampAttribs.Any())
            {
                // Checked last on purpose: a Timestamp attribute alone hides the field, overriding
                // an AutoGenerateField of true from Display.
                dataField.AutoGenerate = false;
            }

            return dataField;
        }

    }
}
