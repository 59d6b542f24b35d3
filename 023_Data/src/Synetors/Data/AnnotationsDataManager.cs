/*
 * Builds the DataField for one reflected property of T, starting from its name and type and then
 * overwriting settings from any Display, DisplayFormat, Editable and Timestamp attributes on it,
 * inherited ones included. It overrides the base manager's per-property hook, so every generated
 * field passes through these attribute checks in order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Synetors.Data
{
    /// <summary>
    /// A class that implements the generic DataManager class and deals with data that has DataAnnotation information attached
    /// </summary>
    /// <typeparam name="T">Type of object that has data annotations</typeparam>
    public class AnnotationsDataManager<T>
        :
        DataManager<T>
    {
        /// <summary>
        /// Method overriden to generate DataField with values from DataAnnotations
        /// </summary>
        protected override DataField GenerateDataField(System.Reflection.PropertyInfo info)
        {
            DataField field = new DataField(info.Name, info.PropertyType);

            object[] displayAttr = info.GetCustomAttributes(typeof(DisplayAttribute),true);
            if (displayAttr != null && displayAttr.Length > 0)
            {
                // Each pass writes the same fields, so if more than one attribute is returned, the
                // last one's values stand.
                foreach (DisplayAttribute attr in displayAttr)
                {
                    bool? autoGenerate = attr.GetAutoGenerateField();
                    // The nullable getters let only explicitly set values replace the field's
                    // existing AutoGenerate and Order, while DisplayName and GroupName are
                    // assigned even when the getters return null.
                    if (autoGenerate.HasValue)
                    {
                        field.AutoGenerate = autoGenerate.Value;
                    }
                    // GetShortName falls back to the attribute's Name when ShortName is unset.
                    field.DisplayName = attr.GetShortName();
                    field.GroupName = attr.GetGroupName();
                    int? order = attr.GetOrder();
                    if (order.HasValue)
                    {
                        field.Order = order.Value;
                    }
                }
            }

            object[] formatAttr = info.GetCustomAttributes(typeof(DisplayFormatAttribute),true);
            if (formatAttr != null && formatAttr.Length > 0)
            {
                foreach (DisplayFormatAttribute attr in formatAttr)
                {
                    field.ApplyFormatStringInEditMode = attr.ApplyFormatInEditMode;
                    field.ConvertEmptyStringToNull = attr.ConvertEmptyStringToNull;
                    field.FormatString = attr.DataFormatString;                    
                    field.NullDisplayText = attr.NullDisplayText;
                }
            }

            object[] editableAttr = info.GetCustomAttributes(typeof(EditableAttribute),true);
            if (editableAttr != null && editableAttr.Length > 0)
            {
                foreach (EditableAttribute attr in editableAttr)
                {
                    field.AllowEdit = attr.AllowEdit;
                    // AllowInitialValue governs whether the value can be entered on a new record
                    // even when normal editing is off.
                    field.AllowEditingForAddNew = attr.AllowInitialValue;
                }
            }

            // Checked after Display, so a timestamp property stays hidden even when its
            // DisplayAttribute sets AutoGenerateField to true.
            object[] timestampAttr = info.GetCustomAttributes(typeof(TimestampAttribute), true);
            if (timestampAttr != null && timestampAttr.Length > 0)
            {
                field.AutoGenerate = false;
            }
            return field;
        }
    }
}
