/*
 * Description of a section header cell that carries the resolved header text, the resolved summary
 * text and the summary display mode as strings. Each setter stores the value and marks that
 * property dirty by its C# name, which matches the metadata key.
 */
using System;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SectionHeaderCellInfoDescription : CellInfoDescription
    {
        public override string Type { get { return "SectionHeaderCellInfo"; } }

        private string _resolvedText;
        [ClientName("resolvedText")]
        public string ResolvedText
        {
            get { return this._resolvedText; }
            set { this._resolvedText = value; this.MarkDirty("ResolvedText"); }
        }

        private string _resolvedSummaryText;
        [ClientName("resolvedSummaryText")]
        public string ResolvedSummaryText
        {
            get { return this._resolvedSummaryText; }
            set { this._resolvedSummaryText = value; this.MarkDirty("ResolvedSummaryText"); }
        }

        /// <summary>
        /// Held as a plain string; the metadata lists five names for it: List, Cells, RowTop,
        /// RowBottom and None.
        /// </summary>
        private string _summaryDisplayMode;
        [ClientName("summaryDisplayMode")]
        public string SummaryDisplayMode
        {
            get { return this._summaryDisplayMode; }
            set { this._summaryDisplayMode = value; this.MarkDirty("SummaryDisplayMode"); }
        }

		#region Constructors
        /// <summary>
        /// Sets nothing, so all three strings start null.
        /// </summary>
        public SectionHeaderCellInfoDescription()
        {
        }
		#endregion Constructors

        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "SectionHeaderCellModel";
    }
}
