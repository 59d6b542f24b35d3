/*
 * Mirrors WebGridSelectionRangeDescription field for field, with four double bounds and dirty
 * tracking, but under the WebGridSelectionRangeDetail type name. It is the type of the Detail
 * property of WebGridSelectionRangeEventArgsDescription.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridSelectionRangeDetailDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Equals the key used in WebGridSelectionRangeDetailDescriptionMetadata.Register and the
        /// name in the Detail entry of the event args table.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebGridSelectionRangeDetail";
            }
        }

        public WebGridSelectionRangeDetailDescription()
        {
        }

        /// <summary>
        /// Any double is accepted, including NaN, with no ordering check against RowEnd.
        /// </summary>
        double _rowStart;

        [ClientName("rowStart")]
        public double RowStart
        {
            get
            {
                return _rowStart;
            }
            // MarkDirty receives the C# name RowStart, not the client name rowStart.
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
        /// The alias GridSelectionRangeDetail matches the __qualifiedNameTS value in this type's
        /// metadata table.
        /// </summary>
        [DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        [DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridSelectionRangeDetail";
    }
}
