/*
 * Holds a selection rectangle as four double bounds, rows then columns, for the type registered as
 * WebGridSelectionRange. Each setter stores the value and then passes the C# property name to
 * MarkDirty, so a change is recorded even when the new value equals the old one. The ClientName
 * attributes carry the camel-case names, such as rowStart.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridSelectionRangeDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Returns the same key under which WebGridSelectionRangeDescriptionMetadata registers the
        /// constructor and the table.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebGridSelectionRange";
            }
        }

        public WebGridSelectionRangeDescription()
        {
        }

        /// <summary>
        /// No range checks are made: RowStart may exceed RowEnd, and negative or NaN values are
        /// stored as given.
        /// </summary>
        double _rowStart;

        [ClientName("rowStart")]
        public double RowStart
        {
            get
            {
                return _rowStart;
            }
            set
            {
                this._rowStart = value;
                this.MarkDirty("RowStart");
            }
        }

        double _rowEnd;

        [ClientName("rowEnd")]
        public double RowEnd
        {
            get
            {
                return _rowEnd;
            }
            set
            {
                this._rowEnd = value;
                this.MarkDirty("RowEnd");
            }
        }

        double _columnStart;

        [ClientName("columnStart")]
        public double ColumnStart
        {
            get
            {
                return _columnStart;
            }
            set
            {
                this._columnStart = value;
                this.MarkDirty("ColumnStart");
            }
        }

        double _columnEnd;

        [ClientName("columnEnd")]
        public double ColumnEnd
        {
            get
            {
                return _columnEnd;
            }
            set
            {
                this._columnEnd = value;
                this.MarkDirty("ColumnEnd");
            }
        }

        /// <summary>
        /// The alias GridSelectionRange matches the name in the metadata table's __qualifiedNameTS
        /// entry.
        /// </summary>
        [DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        [DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridSelectionRange";
    }
}
