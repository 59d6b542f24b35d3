/*
 * Describes filtering options: a filter key plus two boolean switches for case sensitivity and
 * diacritic matching. Every setter records the value and then calls MarkDirty with the property
 * name, which matches the key WebFilteringOptionsDescriptionMetadata uses for that property.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    using System.Diagnostics.CodeAnalysis;

    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class WebFilteringOptionsDescription : Description
    {
		#region Instance Fields
        
        /// <summary>
        /// Backing fields keep their defaults (null and false) until a setter runs.
        /// </summary>
        private string _filterKey;

        private bool _caseSensitive;

        private bool _matchDiacritics;



		#endregion Instance Fields



        #region Constructors


        public WebFilteringOptionsDescription()
        {

        }

		#endregion Constructors

		public virtual string Type
        {
            get { return "WebFilteringOptions"; }
        }
        







 


        #region FilterKey






        /// <summary>
        /// Null until assigned. The setter passes the value through without checks, so null or
        /// empty strings are accepted and still marked dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"filterKey")]
        public string FilterKey
        {
            get 
            {
                return this._filterKey;
            }
            set 
            { 
                this._filterKey = value;
                this.MarkDirty("FilterKey");
            }
        }


        #endregion FilterKey

 


        #region CaseSensitive






        /// <summary>
        /// Defaults to false. Assigning the same value again still marks the property dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"caseSensitive")]
        public bool CaseSensitive
        {
            get 
            {
                return this._caseSensitive;
            }
            set 
            { 
                this._caseSensitive = value;
                this.MarkDirty("CaseSensitive");
            }
        }


        #endregion CaseSensitive

 


        #region MatchDiacritics






        /// <summary>
        /// Follows the same pattern as CaseSensitive: the value is stored as given and marked dirty
        /// on every set.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"matchDiacritics")]
        public bool MatchDiacritics
        {
            get 
            {
                return this._matchDiacritics;
            }
            set 
            { 
                this._matchDiacritics = value;
                this.MarkDirty("MatchDiacritics");
            }
        }


        #endregion MatchDiacritics


    }
}
