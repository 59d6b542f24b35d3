/*
 * Exposes a view's lines as a read-only observable wrapper over a list the owner keeps editing,
 * along with layout figures the owner sets and one value derived from them.
 */
using System;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Editors
{
    public class DocumentViewLineCollection : ReadOnlyObservableCollection<DocumentViewLine>
    {
        #region Constructor

        internal DocumentViewLineCollection(ObservableCollection<DocumentViewLine> lines) :
            base(lines)
        {
        }

        #endregion  // Constructor

        #region Internal

        internal double AverageVisibleLineHeight { get; set; }

        internal int ComputedMaxNumberOfVisibleLines
        {
            get
            {
                // In case we don't populate the value
                var averageVisibleLineHeight = AverageVisibleLineHeight == 0 ? 15 : AverageVisibleLineHeight;
                // Never below 1 or the current line count. Example: area 300 with no average set
                // gives 300/15 = 20 lines, but 25 lines already present gives 25.
                return Math.Max(Math.Max(1, this.Count), (int)(this.HeightOfVisibleLineArea / averageVisibleLineHeight));
            }
        }

        internal double HeightOfVisibleLineArea { get; set; }
        internal int TotalLength { get; set; }
        internal int TotalTextLength { get; set; }
        internal double WidthOfLongestLine { get; set; }

        #endregion
    }
}
