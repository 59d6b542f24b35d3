/*
 * Describes the filter section of a grid column options set as five strings: a clear-filters
 * caption, filter list placeholder text, a requested and an actual filter list density, and a text
 * filter caption. Each setter stores the value and calls MarkDirty with the property name. The
 * Type string overrides the one from the options section base.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GridColumnFilterOptionsDescription : GridColumnOptionsSectionBaseDescription
    {
        private string _clearColumnFiltersCaption;
        private string _filterListPlaceholderText;
        /// <summary>
        /// Both density values are plain strings that can be set on their own; nothing here derives
        /// the actual value from the requested one.
        /// </summary>
        private string _filterListDensity;
        private string _actualFilterListDensity;
        private string _textFilterCaption;

        public override string Type
        {
            get {
                return "GridColumnFilterOptions";
            }
        }

        public GridColumnFilterOptionsDescription()
        {
        }

        [ClientName("clearColumnFiltersCaption")]
        public string ClearColumnFiltersCaption
        {
            get { return _clearColumnFiltersCaption; }
            set
            {
                _clearColumnFiltersCaption = value;
                MarkDirty("ClearColumnFiltersCaption");
            }
        }

        [ClientName("filterListPlaceholderText")]
        public string FilterListPlaceholderText
        {
            get { return _filterListPlaceholderText; }
            set
            {
                _filterListPlaceholderText = value;
                MarkDirty("FilterListPlaceholderText");
            }
        }

        [ClientName("filterListDensity")]
        public string FilterListDensity
        {
            get { return _filterListDensity; }
            // No validation: any string, or null, is stored and marked dirty.
            set
            {
                _filterListDensity = value;
                MarkDirty("FilterListDensity");
            }
        }

        [ClientName("actualFilterListDensity")]
        public string ActualFilterListDensity
        {
            get { return _actualFilterListDensity; }
            set
            {
                _actualFilterListDensity = value;
                MarkDirty("ActualFilterListDensity");
            }
        }

        [ClientName("textFilterCaption")]
        public string TextFilterCaption
        {
            get { return _textFilterCaption; }
            set
            {
                _textFilterCaption = value;
                MarkDirty("TextFilterCaption");
            }
        }
    }
}
