/*
 * A string-to-string dictionary of user variables that redeclares the indexer and Add inherited
 * from IDictionary.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface IUserVariableDictionary: IDictionary<string,string> {
        string this[ string key ] { get; set; }
        void Add( string key, string value );
    }
}
