/*
 * Describes one range on a linear graph: a brush and an outline given as strings, a start and end
 * value, inner and outer extents at both ends, and a stroke thickness. Each setter stores its
 * value and then calls MarkDirty with the property name. Nothing ties the fields together, so the
 * start may exceed the end and the extents are not checked.
 */
using System;

namespace Synetors.Controls.Description
{
    /// <summary>The description for LinearGraphRange.</summary>
    [global::System.Runtime.CompilerServices.DontHide]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LinearGraphRangeDescription : Description
    {
        /// <summary>
        /// Stored as a string, though the metadata tags it as Brush; null until set.
        /// </summary>
        private String _brush;
        /// <summary>
        /// Carries the same Brush tag as _brush; setting one never changes the other.
        /// </summary>
        private String _outline;
        /// <summary>
        /// Together with _endValue, bounds the range. Both default to 0 until set, and neither
        /// setter looks at the other.
        /// </summary>
        private Double _startValue;
        private Double _endValue;
        /// <summary>
        /// The four extents are separate doubles for the inner and outer edges at the start and at
        /// the end, so each one is set on its own.
        /// </summary>
        private Double _innerStartExtent;
        private Double _innerEndExtent;
        private Double _outerStartExtent;
        private Double _outerEndExtent;
        /// <summary>
        /// Has no bound; 0 is both the default and an accepted value.
        /// </summary>
        private Double _strokeThickness;

        /// <summary>
        /// Returns the fixed name "LinearGraphRange", the key that its metadata class registers
        /// under.
        /// </summary>
        public virtual String Type { get { return "LinearGraphRange"; } }

        /// <summary>The brush.</summary>
        [global::System.Runtime.CompilerServices.ClientName("brush")]
        public String Brush { get { return _brush; } set { _brush = value; MarkDirty("Brush"); } }

        /// <summary>The outline.</summary>
        [global::System.Runtime.CompilerServices.ClientName("outline")]
        public String Outline { get { return _outline; } set { _outline = value; MarkDirty("Outline"); } }

        /// <summary>The startValue.</summary>
        [global::System.Runtime.CompilerServices.ClientName("startValue")]
        public Double StartValue { get { return _startValue; } set { _startValue = value; MarkDirty("StartValue"); } }

        /// <summary>The endValue.</summary>
        [global::System.Runtime.CompilerServices.ClientName("endValue")]
        public Double EndValue { get { return _endValue; } set { _endValue = value; MarkDirty("EndValue"); } }

        /// <summary>The innerStartExtent.</summary>
        [global::System.Runtime.CompilerServices.ClientName("innerStartExtent")]
        public Double InnerStartExtent { get { return _innerStartExtent; } set { _innerStartExtent = value; MarkDirty("InnerStartExtent"); } }

        /// <summary>The innerEndExtent.</summary>
        [global::System.Runtime.CompilerServices.ClientName("innerEndExtent")]
        public Double InnerEndExtent { get { return _innerEndExtent; } set { _innerEndExtent = value; MarkDirty("InnerEndExtent"); } }

        /// <summary>The outerStartExtent.</summary>
        [global::System.Runtime.CompilerServices.ClientName("outerStartExtent")]
        public Double OuterStartExtent { get { return _outerStartExtent; } set { _outerStartExtent = value; MarkDirty("OuterStartExtent"); } }

        /// <summary>The outerEndExtent.</summary>
        [global::System.Runtime.CompilerServices.ClientName("outerEndExtent")]
        public Double OuterEndExtent { get { return _outerEndExtent; } set { _outerEndExtent = value; MarkDirty("OuterEndExtent"); } }

        /// <summary>The strokeThickness.</summary>
        [global::System.Runtime.CompilerServices.ClientName("strokeThickness")]
        public Double StrokeThickness { get { return _strokeThickness; } set { _strokeThickness = value; MarkDirty("StrokeThickness"); } }
}
}
