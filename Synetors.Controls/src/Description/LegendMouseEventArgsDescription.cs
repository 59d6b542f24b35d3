/*
 * Holds the same values as the button variant minus the Handled flag: two reference strings. Each
 * setter stores its value and then calls MarkDirty with the property name.
 */
using System;

namespace Synetors.Controls.Description
{
    /// <summary>The description for LegendMouseEventArgs.</summary>
    [global::System.Runtime.CompilerServices.DontHide]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LegendMouseEventArgsDescription : Description
    {
        /// <summary>
        /// Null until set.
        /// </summary>
        private String _itemRef;
        private String _legendItemRef;

        /// <summary>
        /// Returns the fixed name "LegendMouseEventArgs", which the metadata class also uses as its
        /// registration key.
        /// </summary>
        public virtual String Type { get { return "LegendMouseEventArgs"; } }

        /// <summary>The itemRef.</summary>
        [global::System.Runtime.CompilerServices.ClientName("itemRef")]
        public String ItemRef { get { return _itemRef; } set { _itemRef = value; MarkDirty("ItemRef"); } }

        /// <summary>The legendItemRef.</summary>
        [global::System.Runtime.CompilerServices.ClientName("legendItemRef")]
        public String LegendItemRef { get { return _legendItemRef; } set { _legendItemRef = value; MarkDirty("LegendItemRef"); } }
    }
}
