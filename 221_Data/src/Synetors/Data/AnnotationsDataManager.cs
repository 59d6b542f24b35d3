/*
 * Builds the field description for one property, starting from the property's name and type and
 * then layering on settings read from its data annotation attributes. The display, display-format,
 * editable and timestamp attributes are read in that order. Each step may overwrite what an
 * earlier step set, so the timestamp check has the last say on auto-generation. Every lookup
 * includes inherited attributes.
 */
namespace Synetors.Data
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    

    /// <summary>
    /// A DataManager that builds its DataFields from the data annotation attributes of the properties.
    /// </summary>
    /// <typeparam name="T">This class needs a Type.</typeparam>
    public class AnnotationsDataManager<T> : DataManager<T>
    {
        /// <summary>
        /// Creates a new DataField from data extracted from a given PropertyInfo.
        /// </summary>
        /// <param name="info">A PropertyInfo from which to create a DataField.</param>
        /// <returns>A new DataField.</returns>
        protected override DataField GenerateDataField(PropertyInfo info)
        {
            var fd = new DataField(info.Name, info.PropertyType);
            var displayAttributes = info.GetCustomAttributes(typeof(DisplayAttribute), true);
            if (displayAttributes != null && displayAttributes.Any())
            {
                foreach (var attr in displayAttributes.Cast<DisplayAttribute>())
                {
                    // Only an explicit AutoGenerateField value replaces the DataField default;
                    // leaving it unset keeps whatever the field already had.
                    bool? displayAttr = attr.GetAutoGenerateField();
                    if (displayAttr.HasValue)
                    {
                        fd.AutoGenerate = displayAttr.Value;
                    }

                    // Name and group are assigned even when unset; GetShortName falls back to
                    // Name, so Display(Name = "Price") yields the display name "Price".
                    fd.DisplayName = attr.GetShortName();
                    fd.GroupName = attr.GetGroupName();
                    int? order = attr.GetOrder();
                    if (order.HasValue)
                    {
                        fd.Order = order.Value;
                    }
                }
            }

            var displayFormatAttributes = info.GetCustomAttributes(typeof(DisplayFormatAttribute), true);
            if (displayFormatAttributes != null && displayFormatAttributes.Any())
            {
                foreach (var attr in displayFormatAttributes.Cast<DisplayFormatAttribute>())
                {
                    // All four values are overwritten on each pass, so if several format
                    // attributes come back, the last one wins.
                    fd.ApplyFormatStringInEditMode = attr.ApplyFormatInEditMode;
                    fd.ConvertEmptyStringToNull = attr.ConvertEmptyStringToNull;
                    fd.FormatString = attr.DataFormatString;
                    fd.NullDisplayText = attr.NullDisplayText;
                }
            }

            var editableAttributes = info.GetCustomAttributes(typeof(EditableAttribute), true);
            if (editableAttributes != null && editableAttributes.Any())
            {
                foreach (var attr in editableAttributes.Cast<EditableAttribute>())
                {
                    fd.AllowEdit = attr.AllowEdit;
                    // AllowInitialValue defaults to AllowEdit when not given, so Editable(false)
                    // also blocks editing of new rows.
                    fd.AllowEditingForAddNew = attr.AllowInitialValue;
                }
            }

            var timestampAttributes = info.GetCustomAttributes(typeof(TimestampAttribute), true);
            if (timestampAttributes != null && timestampAttributes.Any())
            {
                // This runs after the display step, so a timestamp property stays hidden even if
                // its Display attribute sets AutoGenerateField to true.
                fd.AutoGenerate = false;
            }

            return fd;
        }
    }
}
