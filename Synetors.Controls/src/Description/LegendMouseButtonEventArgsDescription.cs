/*
 * Carries the values of a legend mouse button event: a Handled flag and two item references held
 * as strings. Each setter stores the value and then calls MarkDirty with the property name.
 */
using System;

namespace Synetors.Controls.Description
{
    /// <summary>The description for LegendMouseButtonEventArgs.</summary>
    [global::System.Runtime.CompilerServices.DontHide]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LegendMouseButtonEventArgsDescription : Description
    {
        /// <summary>
        /// Defaults to false. The setter writes the value without comparing it to the previous one.
        /// </summary>
        private Boolean _handled;
        private String _itemRef;
        /// <summary>
        /// Kept separate from _itemRef; both are plain strings.
        /// </summary>
        private String _legendItemRef;

        /// <summary>
        /// Returns the fixed name "LegendMouseButtonEventArgs".
        /// </summary>
        public virtual String Type { get { return "LegendMouseButtonEventArgs"; } }

        /// <summary>The handled.</summary>
        [global::System.Runtime.CompilerServices.ClientName("handled")]
        public Boolean Handled { get { return _handled; } set { _handled = value; MarkDirty("Handled"); } }

        /// <summary>The itemRef.</summary>
        [global::System.Runtime.CompilerServices.ClientName("itemRef")]
        public String ItemRef { get { return _itemRef; } set { _itemRef = value; MarkDirty("ItemRef"); } }

        /// <summary>The legendItemRef.</summary>
        [global::System.Runtime.CompilerServices.ClientName("legendItemRef")]
        public String LegendItemRef { get { return _legendItemRef; } set { _legendItemRef = value; MarkDirty("LegendItemRef"); } }
    }
}
