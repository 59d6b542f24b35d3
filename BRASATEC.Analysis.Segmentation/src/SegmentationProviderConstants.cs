/*
 * Holds the internal labels for the Total and Other columns, which SegmentationProvider places
 * first and last, and turns them into display text. GetConstants finds them by reflection as the
 * public static fields that are literal and not readonly, which here are the two consts.
 * ConvertToDisplayLabel maps them to "Total" and "Other" and passes any other label through
 * unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace BRASATEC.Analysis.Segmentation
{
    [ExcludeFromCodeCoverage]
    public static class SegmentationProviderConstants
    {
        public const string
            TotalColumnLabel = "Total@INTERNAL",
            OtherColumnLabel = "Other@INTERNAL";

        public static IEnumerable<string> GetConstants()
        {
            FieldInfo[] fields = typeof(SegmentationProviderConstants).GetFields(
                BindingFlags.Public |
                BindingFlags.Static);

            return fields
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly)
                .Select(fi => fi.GetRawConstantValue() as string);
        }

        public static string ConvertToDisplayLabel(string label)
        {
            if (label == TotalColumnLabel)
            {
                return "Total";
            }
            if (label == OtherColumnLabel)
            {
                return "Other";
            }
            return label;
        }

        public static string FixSegmentLabel(string segment, IEnumerable<string> segments)
        {
            if (segment == TotalColumnLabel)
            {
                // If a user segment is already named "Total", the internal column becomes "Total
                // [Auto]" so the two names stay distinct; Other is treated the same way below.
                return segments.Contains("Total") ? "Total [Auto]" : "Total";
            }
            if (segment == OtherColumnLabel)
            {
                return segments.Contains("Other") ? "Other [Auto]" : "Other";
            }
            return segment;
        }
    }
}
