/*
 * Describes a numeric angle axis as a set of settable values and a string-keyed type table, and
 * registers both with a TypeDescriptionContext. Each property setter stores its value and then
 * calls MarkDirty with the property's own name, which is also that property's key in the table.
 * The Metadata class builds its table once into a static field, starting with every entry that
 * NumericAxisBaseDescriptionMetadata writes. Register runs the base registration before it adds a
 * constructor and the table under "NumericAngleAxis", and the Module class only forwards to that
 * Register.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class NumericAngleAxisDescription : NumericAxisBaseDescription
    {
        /// <summary>
        /// Must stay equal to the name passed to RegisterDescriptionConstructor and Register below.
        /// </summary>
        public override System.String Type { get { return "NumericAngleAxis"; } }
        public NumericAngleAxisDescription()
        { 
        }

        /// <summary>
        /// Doubles start at 0 and strings at null, and this constructor sets nothing, so MarkDirty
        /// is first called only when a setter runs. A setter calls it even when the new value
        /// equals the old one.
        /// </summary>
        private System.Double _companionAxisStartAngleOffset;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisStartAngleOffset")]
        public System.Double CompanionAxisStartAngleOffset { get { return _companionAxisStartAngleOffset; } set { _companionAxisStartAngleOffset = value; this.MarkDirty("CompanionAxisStartAngleOffset"); } }

        private System.String _companionAxisLabelMode;
        [System.Runtime.CompilerServices.ClientNameAttribute("companionAxisLabelMode")]
        public System.String CompanionAxisLabelMode { get { return _companionAxisLabelMode; } set { _companionAxisLabelMode = value; this.MarkDirty("CompanionAxisLabelMode"); } }

        private System.Double _startAngleOffset;
        [System.Runtime.CompilerServices.ClientNameAttribute("startAngleOffset")]
        public System.Double StartAngleOffset { get { return _startAngleOffset; } set { _startAngleOffset = value; this.MarkDirty("StartAngleOffset"); } }

        private System.String _labelMode;
        [System.Runtime.CompilerServices.ClientNameAttribute("labelMode")]
        public System.String LabelMode { get { return _labelMode; } set { _labelMode = value; this.MarkDirty("LabelMode"); } }
    }

    public class NumericAngleAxisDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<System.String, System.String> _metadata;
        /// <summary>
        /// The null check builds the static dictionary on the first call only, and every later
        /// context gets that same instance. HasMetadata decides only whether MarkSeen runs, so a
        /// context that already has the table is not marked again.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if(_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<System.String, System.String>();
                FillMetadata(_metadata);
            }
            if(context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
        {
            NumericAxisBaseDescriptionMetadata.FillMetadata(metadata);
            // Example: setting StartAngleOffset to 90 stores 90 and calls
            // MarkDirty("StartAngleOffset"), the key typed here as "Number:double". Each "@names"
            // key holds the semicolon-separated names accepted by the string property of the same
            // name.
            metadata["CompanionAxisStartAngleOffset"] = "Number:double";
            metadata["CompanionAxisLabelMode"] = "ExportedType:string:AxisAngleLabelMode";
            metadata["CompanionAxisLabelMode@names"] = "Auto;Center;ClosestPoint";
            metadata["StartAngleOffset"] = "Number:double";
            metadata["LabelMode"] = "ExportedType:string:AxisAngleLabelMode";
            metadata["LabelMode@names"] = "Auto;Center;ClosestPoint";
        }
        public static void Register(TypeDescriptionContext context)
        {
            // Runs first, so the base types and "NumericAxisBase" are registered with the context
            // before this type is.
            NumericAxisBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("NumericAngleAxis", () => { return new NumericAngleAxisDescription(); });
            context.Register("NumericAngleAxis", NumericAngleAxisDescriptionMetadata._metadata);
        }
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    public class NumericAngleAxisDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            NumericAngleAxisDescriptionMetadata.Register(context);
        }
    }
}
