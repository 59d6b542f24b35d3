/*
 * Describes base search information: the text searched for, case-sensitivity and exact-match
 * flags, a match count and content. The metadata adds __isPlainObject to the grid package settings
 * and tags each property, with MatchCount tagged Number:double to match its double field. Register
 * fills the static table on first use and marks it on the context. It then registers a factory
 * that returns a new description, and finally registers the table under WebBaseSearchInfo.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBaseSearchInfoDescription : Description
	{
        /// <summary>
        /// Backing fields for the five described properties; each starts at its default (null,
        /// false or 0) until a setter runs.
        /// </summary>
        string _searchText;
		bool _caseSensitive;
		bool _exactMatch;
		/// <summary>
		/// Kept as a double, not an integer, to match the Number:double tag, so a count of 3 is
		/// stored as 3.0.
		/// </summary>
		double _matchCount;
		string _content;
        public virtual string Type
		{
			get
			{
				return @"WebBaseSearchInfo";
			}
		}


		public WebBaseSearchInfoDescription()
		{
        }

		[System.Runtime.CompilerServices.ClientName("searchText")]
        public string SearchText
        {
            get
            {
                return this._searchText;
            }
			set
            {
                this._searchText = value;
                this.MarkDirty("SearchText");
            }
        }

		[System.Runtime.CompilerServices.ClientName("caseSensitive")]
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

		[System.Runtime.CompilerServices.ClientName("exactMatch")]
        public bool ExactMatch
        {
            get
            {
                return this._exactMatch;
            }
			set
            {
                this._exactMatch = value;
                this.MarkDirty("ExactMatch");
            }
        }

		[System.Runtime.CompilerServices.ClientName("matchCount")]
        public double MatchCount
        {
            get
            {
                return this._matchCount;
            }
			// The setter takes any double, including zero or a negative value, and stores it as
			// given before calling MarkDirty with MatchCount.
			set
            {
                this._matchCount = value;
                this.MarkDirty("MatchCount");
            }
        }

		[System.Runtime.CompilerServices.ClientName("content")]
        public string Content
        {
            get
            {
                return this._content;
            }
			set
            {
                this._content = value;
                this.MarkDirty("Content");
            }
        }

	}

	public class WebBaseSearchInfoDescriptionMetadata
	{
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
			if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already has the table returns before MarkSeen; the seen mark is per
            // context, while the table itself is shared.
            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:BaseSearchInfo";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["SearchText"] = "String";
			metadata["CaseSensitive"] = "Boolean";
			metadata["ExactMatch"] = "Boolean";
			metadata["MatchCount"] = "Number:double";
			metadata["Content"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
			// The factory is registered after EnsureMetadata and under the same name that the Type
			// property returns.
			context.RegisterDescriptionConstructor("WebBaseSearchInfo", () => { return new WebBaseSearchInfoDescription(); });
            context.Register("WebBaseSearchInfo", _metadata);
        }
	}

}
