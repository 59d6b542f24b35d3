/*
 * Extension methods let metadata registration name types in the assembly that defines XamGantt by
 * full-name string. Each method resolves the string with MainAssembly.GetType and forwards the
 * result to the matching AttributeTableBuilder call. CreateCategory builds a category attribute
 * whose localization lookup also queues a usage report, keyed by the resolved type's simple name.
 */
using Synetors.Controls.Schedules;  //for XamGantt
using Microsoft.Windows.Design.Metadata;
using System;
using System.ComponentModel;
using System.Reflection;
using Properties = Synetors.Controls.Schedules.XamGanttDesign.Properties;
namespace Synetors.Controls.Schedules.XamGanttDesign
{

    /// <summary>
    /// Helper class with public/internal extensions to simplify registering MetadataTable
    /// </summary>
    internal static class DesignMetadataHelper
    {
        internal static Assembly MainAssembly = typeof(XamGantt).Assembly;

        internal static void AddCustomAttributes(this AttributeTableBuilder builder, string type, params Attribute[] attributes)
        {
            builder.AddCustomAttributes(MainAssembly.GetType(type), attributes);
        }
        internal static void AddCustomAttributes(this AttributeTableBuilder builder, string type, string memberName, params Attribute[] attributes)
        {
            builder.AddCustomAttributes(MainAssembly.GetType(type), memberName, attributes);
        }

        internal static void AddCallback(this AttributeTableBuilder builder, string type, AttributeCallback callback)
        {
            builder.AddCallback(MainAssembly.GetType(type), callback);
        }

        internal static CategoryAttribute CreateCategory(string res, string controlType)
        {
            // GetType returns null when controlType is not a full type name in MainAssembly, and
            // then reading type.Assembly throws.
            var type = MainAssembly.GetType(controlType);
            return new CategoryAttributeAnalytics(res, type.Assembly, type.Name);
        }
    }
}
