/*
 * Builds the axis matcher type table once per process and registers it, with a constructor, under
 * AxisMatcher. Besides the six properties of the description class, the table carries
 * __marshalByValue, named after the static field, and a Name entry typed String.
 */
using System.Collections.Generic;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    public partial class AxisMatcherDescriptionMetadata
        {
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
            {
            if (_metadata == null)
                {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
                }
            if (context.HasMetadata(_metadata))
                {
                return;
                }
            context.MarkSeen(_metadata);
            }

        /// <summary>
        /// Keys are plain strings, so a key spelled differently from the MarkDirty name would not
        /// match it. Each key below mirrors one setter; for example, Index is tagged Number:int.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
            {
            metadata["__marshalByValue"] = "Boolean";
            metadata["Name"] = "String";
            metadata["Title"] = "String";
            metadata["Index"] = "Number:int";
            metadata["MemberPathType"] = "String";
            metadata["MemberPath"] = "String";
            metadata["AxisType"] = "String";
            metadata["TypedIndex"] = "Number:int";
            }

        public static void Register(TypeDescriptionContext context)
            {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("AxisMatcher", () =>
                {
                return new AxisMatcherDescription();
                });
            context.Register("AxisMatcher", _metadata);

            }
        }
}
