using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	/// <summary>
	/// Dictionary to hold user defined variables
	/// </summary>
	public class UserVariableDictionary : SerializableDictionary<string, string>, IUserVariableDictionary
	{
	    /// <summary>
	    /// The reserved words
	    /// </summary>
	    protected static readonly string[] ReservedWords = new[] {"Reserved_Share_Value", "Reserved_Netted_Share_Value", "Reserved_Respcount_Value"};

		///<summary>
		/// Gets or sets the value for the given key.
		///</summary>
		///<param name="key"></param>
		public new string this[string key]
		{
			get
			{
				return base[key];
			}
			
			// Routes through Add so reserved labels are refused on assignment as well as on Add.
			set
			{
			    Add(key,value);
			}
		}

		/// <summary>
		/// Adds the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="System.Exception">The specified variable label is a reserved word.</exception>
	    public void Add(string key, string value)
	    {
            // The check is case-sensitive, so "reserved_share_value" is accepted as an ordinary
            // label.
            if (ReservedWords.Contains(key))
                throw new Exception("The specified variable label is a reserved word.");
            
            // Indexer assignment overwrites an existing key instead of throwing on a duplicate.
            base[key] = value;
	    }
	}
}
