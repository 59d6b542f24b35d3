using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for sectioninformation description.
    /// </summary>
    [DontHide()]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class SectionInformationDescription: Description
    {
        #region Members

        /// <summary>
        /// Both indexes are plain ints with no check that the start comes before the end.
        /// </summary>
        int _startIndex;
        /// <summary>
        /// Gets or sets the StartIndex of the SectionInformationDescription being  described.
        /// </summary>
        [ClientName("startIndex" )]
        public int StartIndex
        {
            get { return this._startIndex; }
            set { _startIndex = value; this.MarkDirty("StartIndex"); }
        }

        int _endIndex;
        /// <summary>
        /// Gets or sets the EndIndex of the SectionInformationDescription being  described.
        /// </summary>
        [ClientName("endIndex" )]
        public int EndIndex
        {
            get { return this._endIndex; }
            set { _endIndex = value; this.MarkDirty("EndIndex"); }
        }

        string _groupKeyValuesRef;
        /// <summary>
        /// Gets or sets the GroupKeyValuesRef of the SectionInformationDescription being  described.
        /// </summary>
        [ClientName("groupKeyValuesRef" )]
        public string GroupKeyValuesRef
        {
            get { return this._groupKeyValuesRef; }
            set { _groupKeyValuesRef = value; this.MarkDirty("GroupKeyValuesRef"); }
        }

        /// <summary>
        /// The array is stored by reference, so changing its elements later does not call
        /// MarkDirty.
        /// </summary>
        string[] _groupKeyProperties;
        /// <summary>
        /// Gets or sets the GroupKeyProperties of the SectionInformationDescription being  described.
        /// </summary>
        [ClientName("groupKeyProperties" )]
        public string[] GroupKeyProperties
        {
            get { return this._groupKeyProperties; }
            set { _groupKeyProperties = value; this.MarkDirty("GroupKeyProperties"); }
        }

        DataGridSummaryResultDescription[] _summaryResults;
        /// <summary>
        /// Gets or sets the SummaryResults of the SectionInformationDescription being  described.
        /// </summary>
        [ClientName("summaryResults" )]
        public DataGridSummaryResultDescription[] SummaryResults
        {
            get { return this._summaryResults; }
            set { _summaryResults = value; this.MarkDirty("SummaryResults"); }
        }
        #endregion

        #region Wrappers
        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "SectionInformation"; } }


		/// <summary>
		/// Kept under this exact name so that it matches the "__marshalByValue" metadata entry.
		/// </summary>
		[System.Reflection.Obfuscation(Exclude=true)]
		private static bool __marshalByValue = true;

		/// <summary>
		/// Gives the alias used when this section is passed by value.
		/// </summary>
		[System.Reflection.Obfuscation(Exclude=true)]
		private static string __marshalByValueAlias = "DefaultSectionInformation";
        #endregion
    }
}
