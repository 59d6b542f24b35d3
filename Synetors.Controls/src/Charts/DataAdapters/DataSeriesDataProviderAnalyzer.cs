using System;
using System.Collections.Generic;
using Synetors.Controls.DataSource;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
    /// <summary>
    /// Inspects the current data source of the owning run context and picks which schema properties
    /// to plot, honouring include/exclude lists, "DontPlot" intents and series-title intents. Every
    /// query reads Owner.GetCurrentDataSource() afresh, so answers follow whatever source and path
    /// the owner currently points at.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class DataSeriesDataProviderAnalyzer
    {
        /// <summary>
        /// Set only by the IncludedProperties and ExcludedProperties setters; a null list turns the
        /// matching filter off entirely, while an empty array still counts as a list.
        /// </summary>
        private bool _hasInclusions;
        private bool _hasExclusions;
        /// <summary>
        /// Plain names go into the hash sets for exact lookup and pattern names into the matcher
        /// lists; a name is tested against both, so either kind can admit or reject it.
        /// </summary>
        private HashSet<string> _includedPropertiesSet = new HashSet<string>();
        private List<Matcher> _includedPropertiesMatchers = new List<Matcher>();
        private HashSet<string> _excludedPropertiesSet = new HashSet<string>();
        private List<Matcher> _excludedPropertiesMatchers = new List<Matcher>();

        internal DataSeriesDataProviderAnalyzer(DataSeriesAdapterRunContext owner)
        {
            this.Owner = owner;
        }

        /// <summary>
        /// Set from the constructor; every query below reads the owner without a null check, so an
        /// analyzer is only usable while its owner is set.
        /// </summary>
        [Weak]
        internal DataSeriesAdapterRunContext Owner { set; get; }

        private string[] _includedProperties;
        /// <summary>
        /// Gets the inclusionary property whitelist. If specified, you must indicate which properties are plotted.
        /// </summary>
        public string[] IncludedProperties
        {
            get { return _includedProperties; }
            internal set
            {
                _includedProperties = value;

                // Both the set and the matchers are cleared here, so nothing from an earlier
                // assignment keeps matching after the list is replaced or set to null.
                _includedPropertiesSet.Clear();
                _includedPropertiesMatchers.Clear();
                if (_includedProperties == null)
                {
                    _hasInclusions = false;
                    return;
                }

                // Any non-null array turns filtering on, so an empty array admits no property at
                // all, unlike null which admits every one.
                _hasInclusions = true;
                string[] ip = _includedProperties;
                foreach (string property in   ip)
                {
                    if (Matcher.IsPattern( property ) )
                        _includedPropertiesMatchers.Add(new Matcher(property));
                    else
                        _includedPropertiesSet.Add(property);
                }
            }
        }

        private string[] _excludedProperties;
        /// <summary>
        /// Gets the exclusitionary blacklist of properties.
        /// </summary>
        public string[] ExcludedProperties
        {
            get { return _excludedProperties; }
            internal set
            {
                _excludedProperties = value;

                // As with inclusions, both the exact-name set and earlier exclusion
                // matchers are cleared.
                _excludedPropertiesSet.Clear();
                _excludedPropertiesMatchers.Clear();
                if (_excludedProperties == null)
                {
                    _hasExclusions = false;
                    return;
                }

                // A non-null empty array turns exclusion on but excludes nothing.
                _hasExclusions = true;
                string[] ep = _excludedProperties;
                foreach (string property in   ep)
                {
                    if (Matcher.IsPattern(property))
                        _excludedPropertiesMatchers.Add(new Matcher(property));
                    else
                        _excludedPropertiesSet.Add(property);
                }
            }
        }

        /// <summary>
        /// Gets the title of the parent data series adapter (if present).
        /// </summary>
        /// <returns>The title of the owning DataSeriesAdapter if present, otherwise null.</returns>
        public string GetParentTitle()
        {
            return Owner.GetParentTitle();
        }

        /// <summary>
        /// Returns true if this property should be included in the logic based off the combination of the property name and an optional path.
        /// </summary>
        public bool ShouldIncludeProperty(string property, string path = null)
        {
            // Names are compared in their full dotted form, so with path "Orders" and property
            // "Total" the lists must hold "Orders.Total" (or a pattern matching it), not "Total".
            if (!String.IsNullOrEmpty(path))
                property = path + "." + property;

            // Inclusion is checked before exclusion, so a name in both lists is dropped: exclusion
            // always wins.
            if (_hasInclusions)
            {
                if (!_includedPropertiesSet.Contains(property) && !InclusionMatches(property))
                    return false;
            }

            if (_hasExclusions)
            {
                if (_excludedPropertiesSet.Contains(property) || ExclusionMatches(property))
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns true on the first matching pattern; with no patterns it returns false.
        /// </summary>
        private bool ExclusionMatches(string property)
        {
            for (int i = 0; i < _excludedPropertiesMatchers.Count; i++)
            {
                if (_excludedPropertiesMatchers[i].Match( property ))
                    return true;
            }
            return false;
        }
        private bool InclusionMatches(string property)
        {
            for (int i = 0; i < _includedPropertiesMatchers.Count; i++)
            {
                if (_includedPropertiesMatchers[i].Match(property))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Breaks apart properties which may have a camel cased naming into separate words.
        /// </summary>
        /// <param name="value">A word, phrase, or property which might be camel cased.</param>
        /// <returns>A word, phrase, or property without camel casing.</returns>
        public string ExpandCamelCasedWords(string value)
        {
            if (value == null)
                return null;

            // Square brackets are dropped before splitting, so "[Total]" becomes "Total".
            value = value.Replace("[", "").Replace("]", "");

            // Builds the result one character at a time, inserting a space before each new word.
            // "totalSales" becomes "Total Sales", and "HTMLParser" becomes "HTML Parser" because
            // the space goes before the last capital of a run once a lowercase letter follows it.
            List<char> chars = new List<char>();
            int substringLength = 0;

            for (int i = 0; i < value.Length; i++)
            {
                char current = value[i];
                char uCurrent = Char.ToUpper(current);
                char lCurrent = Char.ToLower(current);

                // The first character is always capitalised, so "sales" becomes "Sales".
                if (i == 0)
                    current = uCurrent;

                // True when the previous character was lowercase or not a letter, so an uppercase
                // letter here starts a new word and needs a space.
                bool nullOrWhiteSpaceAny = (substringLength == 0 && chars.Count > 0);
                // A run of two or more capitals followed by lowercase means the last capital
                // begins the next word, as in "HTMLParser".
                bool nullOrWhiteSpaceMoreThanOne = (substringLength > 1); 

                // Characters with no case, such as digits, equal their own upper form and take
                // this branch, so "abc1" becomes "Abc 1" and "Item10" becomes "Item 10".
                if (uCurrent == current)
                {
                    if (nullOrWhiteSpaceAny)
                    {
                        chars.Add(' ');
                    }

                    substringLength++;
                }
                else if (lCurrent == current)
                {
                    if (nullOrWhiteSpaceMoreThanOne)
                    {
                        // Puts the space before the last capital already added, splitting "HTMLP"
                        // followed by "a" into "HTML" and "Pa".
                        chars.Insert(chars.Count - 1, ' ');
                    }

                    substringLength = 0;
                }
                else
                    substringLength = 0;

                chars.Add(current);
            }

            string valueOut = String.Empty;
            for (int i = 0; i < chars.Count; i++)
                valueOut += chars[i].ToString();

            return valueOut;
        }

        /// <summary>
        /// Returns true if at least one <see cref="String"/> property is found.
        /// </summary>
        /// <returns><b>True</b> if at least one <see cref="String"/> property is found.</returns>
        public bool HasStringProperties()
        {
            return GetAllStringProperties().Length > 0;
        }

        /// <summary>
        /// Gets all string properties, if any. If there are none, returns an empty list. Properties must fit inclusion/exclusion lists.
        /// </summary>
        /// <returns>A list of all string property names, or an empty list.</returns>
        public string[] GetAllStringProperties()
        {
            // The include/exclude filter and DontPlot intents apply, so a string column missing
            // from the inclusion list is not returned.
            return GetMatchingProperties((DataSourceSchemaPropertyType p) => { return p == DataSourceSchemaPropertyType.StringValue; }, null);
        }

        /// <summary>
        /// Gets all excluded string properties, should only be called after GetAllStringProperties.
        /// </summary>
        /// <returns>A list of all excluded string property names, or an empty list.</returns>
        public string[] GetAllExcludedStringProperties()
        {
            // Returns the string properties not excluded by DontPlot but rejected by the
            // include/exclude lists.
            return GetMatchingExcludedProperties((DataSourceSchemaPropertyType p) => { return p == DataSourceSchemaPropertyType.StringValue; }, null);
        }

        /// <summary>
        /// Returns true if the item specified is to be considered a collection.
        /// </summary>
        /// <param name="item">The item to determine collectability of.</param>
        /// <returns><b>True</b> if the item is an array or an IEnumerable, otherwise <b>False</b>.</returns>
        public bool IsCollection(object item)
        {
            // A string is an IEnumerable, so any string value counts as a collection here.
            if (item is System.Collections.IEnumerable || item is System.Array)
                return true;

            return false;
        }

        /// <summary>
        /// Gets all properties of a certain name.
        /// </summary>
        /// <param name="name">The name to search for. Exact match only.</param>
        /// <returns>A string array of all matching property names. Empty if there are none.</returns>
        public string[] GetAllPropertiesWithName(string name)
        {
            // Exact, case-sensitive name match, applied on top of the include/exclude filter and
            // DontPlot intents; a name filtered out there is not returned.
            return GetMatchingProperties(null, (String n) => { return n == name; });
        }

        /// <summary>
        /// Returns all properties of a <see cref="DataSourceSchemaPropertyType.ByteValue"/> , <see cref="DataSourceSchemaPropertyType.ShortValue"/>, <see cref="DataSourceSchemaPropertyType.IntValue"/>, 
        /// <see cref="DataSourceSchemaPropertyType.DecimalValue"/>, <see cref="DataSourceSchemaPropertyType.DoubleValue"/>, <see cref="DataSourceSchemaPropertyType.LongValue"/>,
        /// or <see cref="DataSourceSchemaPropertyType.SingleValue"/> type.
        /// </summary>
        /// <returns>A list of properties which can be plotted.</returns>
        public string[] GetAllNumericProperties()
        {
            return GetMatchingProperties((DataSourceSchemaPropertyType p) => { return IsNumericType(p); }, null);
        }

        /// <summary>
        /// Gets all <see cref="DataSourceSchemaPropertyType.ObjectValue"/> type properties.
        /// </summary>
        /// <returns>A list of <see cref="DataSourceSchemaPropertyType.ObjectValue"/> properties which cannot be plotted but may possibly contain plottable data.</returns>
        public string[] GetAllObjectProperties()
        {
            return GetMatchingProperties((DataSourceSchemaPropertyType p) => { return IsObjectType(p); }, null);
        }

        /// <summary>
        /// Gets all collection properties.
        /// </summary>
        public string[] GetAllCollectionProperties()
        {
            // Without at least one plottable object-typed property, no collections are reported
            // and the data source is never read.
            string[] objectProperties = GetAllObjectProperties();
            if (objectProperties.Length == 0)
                return new string[0];

            List<String> list = new List<string>();
            // Each object property is tested with its first non-null value in the source.
            for (int i = 0; i < objectProperties.Length; i++)
            {
                if (IsCollection(GetNonNullPropertyValue(objectProperties[i])))
                    list.Add(objectProperties[i]);
            }


            return list.ToArray();
        }

        /// <summary>
        /// Gets the first numeric property (see <see cref="GetAllNumericProperties"/>), if any.  Returns <b>Null</b> if there are no such properties.
        /// </summary>
        /// <returns><see cref="string"/>The name of the first property, otherwise <b>Null</b>.</returns>
        public string GetFirstNumericProperty()
        {
            string[] list = GetAllNumericProperties();
            if (list.Length == 0)
                return null;

            return list[0];
        }

        /// <summary>
        /// Returns true iff <see cref="GetAllNumericProperties"/> returns a list with items.
        /// </summary>
        /// <returns><b>True</b> if items are available.</returns>
        public bool HasNumericProperties()
        {
            return GetAllNumericProperties().Length > 0;
        }

        [Unowned]
        private bool IsDateTimeType(DataSourceSchemaPropertyType type)
        {
            if (type == DataSourceSchemaPropertyType.DateTimeValue ||
                    type == DataSourceSchemaPropertyType.DateTimeOffsetValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Falls back to ObjectValue when there is no source or schema, or when the name is not in
        /// the schema and the source is empty. A name the schema lacks is resolved from the data
        /// only when there is at least one item.
        /// </summary>
        private DataSourceSchemaPropertyType GetPropertyType(string name)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            if (ds == null)
                return DataSourceSchemaPropertyType.ObjectValue;

            IDataSourceSchema schema = ds.ActualSchema;
            if (schema == null)
                return DataSourceSchemaPropertyType.ObjectValue;

            int index = -1;
            for (int i = 0; i < schema.PropertyNames.Length; i++)
            {
                // Case-sensitive comparison: "total" does not find "Total".
                if (schema.PropertyNames[i].Equals(name))
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                if (ds.ActualCount > 0)
                    return ds.ResolveSchemaPropertyType(name);
                else
                    return DataSourceSchemaPropertyType.ObjectValue; 
            }

            return schema.PropertyTypes[index];
        }

        /// <summary>
        /// Two passes with the same tests: the first counts matches so the array can be sized
        /// exactly, the second fills it. The tests must stay identical in both passes or the array
        /// size and the fill will disagree.
        /// </summary>
        private string[] GetMatchingProperties( Func<DataSourceSchemaPropertyType, bool> match, Func<string, bool> nameMatch )
        {
            // No null check on the source here, unlike GetPropertyType; callers need a current
            // data source.
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
           
            IDataSourceSchema schema = ds.ActualSchema;
            if (schema == null)
                return new string[0];
 

            // The current path prefixes each name before the include/exclude test, but the names
            // returned are the bare schema names.
            string path = Owner.GetCurrentPath();

            int count = 0;
            for (int i = 0; i < schema.PropertyTypes.Length; i++)
            {
                // A null predicate means "any type" or "any name", so GetAllPropertiesWithName
                // passes only a name test.
                if (match == null || match(schema.PropertyTypes[i]))
                {
                    if (nameMatch == null || nameMatch(schema.PropertyNames[i]))
                    {
                        // DontPlot intents are checked first, so a property marked DontPlot is
                        // left out even if the inclusion list names it.
                        if (ShouldPlot(schema.PropertyDataIntents, i) && ShouldIncludeProperty(schema.PropertyNames[i], path))
                            count++;
                    }
                }
            }

            string[] props = new string[count];
            count = 0;
            for (int i = 0; i < schema.PropertyTypes.Length; i++)
            {
                if (match == null || match(schema.PropertyTypes[i]))
                {
                    if (nameMatch == null || nameMatch(schema.PropertyNames[i]))
                    {
                        if (ShouldPlot(schema.PropertyDataIntents, i) && ShouldIncludeProperty(schema.PropertyNames[i], path))
                        {
                            props[count] = schema.PropertyNames[i];
                            count++;
                        }
                    }
                }
            }

            return props;
        }

        /// <summary>
        /// The mirror of GetMatchingProperties: returns properties that pass the type, name and
        /// DontPlot tests but are rejected by the include/exclude lists. Properties marked DontPlot
        /// never show up here either.
        /// </summary>
        private string[] GetMatchingExcludedProperties(Func<DataSourceSchemaPropertyType, bool> match, Func<string, bool> nameMatch)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            IDataSourceSchema schema = ds.ActualSchema;
            if (schema == null)
                return new string[0];


            string path = Owner.GetCurrentPath();

            int count = 0;
            for (int i = 0; i < schema.PropertyTypes.Length; i++)
            {
                if (match == null || match(schema.PropertyTypes[i]))
                {
                    if (nameMatch == null || nameMatch(schema.PropertyNames[i]))
                    {
                        if (ShouldPlot(schema.PropertyDataIntents, i) && ! ShouldIncludeProperty(schema.PropertyNames[i], path))
                            count++;
                    }
                }
            }

            string[] props = new string[count];
            count = 0;
            for (int i = 0; i < schema.PropertyTypes.Length; i++)
            {
                if (match == null || match(schema.PropertyTypes[i]))
                {
                    if (nameMatch == null || nameMatch(schema.PropertyNames[i]))
                    {
                        if ( ShouldPlot(schema.PropertyDataIntents, i) && ! ShouldIncludeProperty(schema.PropertyNames[i], path))
                        {
                            props[count] = schema.PropertyNames[i];
                            count++;
                        }
                    }
                }
            }

            return props;
        }

        /// <summary>
        /// With no intent table every property is plottable; otherwise only properties without a
        /// "DontPlot" intent, compared case-insensitively, are plotted.
        /// </summary>
        private bool ShouldPlot(string[][] propertyDataIntents, int index)
        {
            if (propertyDataIntents == null)
                return true;

            return !ContainsIntent(propertyDataIntents, index, "DontPlot");
        }

        private bool ContainsIntent(string[][] propertyDataIntents, int index, string intentName)
        {
            if (propertyDataIntents == null)
                return false;

            // The intent table is read at the same index as the schema arrays, so it needs one
            // inner array per property.
            for (int i = 0; i < propertyDataIntents[index].Length; i++)
            {
                if (String.Equals(propertyDataIntents[index][i].ToLower(), intentName.ToLower()))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a list of all data source properties with an associated intent.
        /// </summary>
        /// <param name="intent">The name of the intent. Both the lefthand and righthand parts.</param>
        /// <returns>A collection of property names.</returns>
        public string[] GetAllPropertiesWithIntent(string intent)
        {
            return GetAllPropertiesWithIntentHelper(intent, false, false);
        }

        /// <summary>
        /// Returns all properties which intent is used with no value associated. Such as [intent]
        /// </summary>
        /// <param name="intent">The intent in question.</param>
        /// <returns>A list of property names.</returns>
        public string[] GetAllPropertiesWithValuelessIntent(string intent)
        {
            return GetAllPropertiesWithIntentHelper(intent, true, false);
        }

        /// <summary>
        /// Returns the intent value for the particular property and intent.
        /// </summary>
        /// <param name="intent">The name of the intent.</param>
        /// <param name="property">The name of the property.</param>
        /// <returns>The value of the intent.</returns>
        public string GetPropertyIntentValue(string intent, string property)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            if (ds == null)
                return null;

            IDataSourceSchema schema = ds.ActualSchema;
            if (schema == null)
                return null;

            string[][] intents = schema.PropertyDataIntents;

            if (intents == null || schema.PropertyNames == null)
                return null;

            // The lookup is case-sensitive on both the property and the intent name, unlike
            // GetAllPropertiesWithIntentHelper. An intent such as "SeriesTitle/Sales" gives
            // "Sales"; an intent with more than one '/' splits into more than two parts and is
            // skipped.
            for (int i = 0; i < schema.PropertyNames.Length; i++)
            {
                if (schema.PropertyNames[i] != null && schema.PropertyNames[i].Equals(property))
                {
                    for (int j = 0; j < intents[i].Length; j++)
                    {
                        string[] s = intents[i][j].Split('/');
                        if (s.Length == 2 && s[0] != null && s[0].Equals(intent))
                            return s[1];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all properties which have a custom value for the intent. Such as [intent/value]
        /// </summary>
        /// <param name="intent">The intent in question.</param>
        /// <returns>A list of property names.</returns>
        public string[] GetAllPropertiesWithValuedIntent(string intent)
        {
            return GetAllPropertiesWithIntentHelper(intent, false, true);
        }

        /// <summary>
        /// Two passes, counting then filling, as in GetMatchingProperties; both loops must apply
        /// the same skips. No include/exclude or DontPlot filtering is done here. A property
        /// listing the same intent twice appears twice in the result.
        /// </summary>
        private string[] GetAllPropertiesWithIntentHelper(string intent, bool excludeValued, bool excludeValueless)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            if (ds == null)
                return new string[0];

            IDataSourceSchema schema = ds.ActualSchema;
            if (schema == null)
                return new string[0];

            string[][] intents = schema.PropertyDataIntents;

            if (intents == null || schema.PropertyNames == null)
                return new string[0];

            int count = 0;
            for (int i = 0; i < schema.PropertyNames.Length; i++)
            {
                for (int j = 0; j < intents[i].Length; j++)
                {
                    string[] s = intents[i][j].Split('/');

                    // excludeValued keeps only bare intents such as "SeriesTitle";
                    // excludeValueless keeps only forms such as "SeriesTitle/Sales".
                    if (excludeValued && s.Length > 1)
                        continue;

                    if (excludeValueless && s.Length < 2)
                        continue;

                    // The intent name is compared case-insensitively against the part before the
                    // first '/'.
                    if (String.Equals(intent.ToLower(), s[0].ToLower()))
                        count++;
                }
            }

            string[] props = new string[count];
            count = 0;
            for (int i = 0; i < schema.PropertyNames.Length; i++)
            {
                for (int j = 0; j < intents[i].Length; j++)
                {
                    string s = intents[i][j];

                    string[] sp = s.Split('/');

                    if (excludeValued && sp.Length > 1)
                        continue;

                    if (excludeValueless && sp.Length < 2)
                        continue;

                    if (String.Equals(intent.ToLower(), sp[0].ToLower()))
                    {
                        props[count] = schema.PropertyNames[i];
                        count++;
                    }
                }
            }

            return props;
        }

        /// <summary>
        /// Gets all DateTime properties, if any. If there are none, returns an empty list. Properties must fit the inclusion/exclusion lists.
        /// </summary>
        /// <returns>A list of all <see cref="DataSourceSchemaPropertyType.DateTimeValue "/> , <see cref="DataSourceSchemaPropertyType.DateTimeOffsetValue"/> property names, or an empty list.</returns>
        public string[] GetAllDateTimeProperties()
        {
            return GetMatchingProperties(new Func<DataSourceSchemaPropertyType, bool>(IsDateTimeType), null);
        }

        /// <summary>
        /// Gets all DateTime properties excluded, if any. If there are none, returns an empty list.
        /// </summary>
        /// <returns>A list of all <see cref="DataSourceSchemaPropertyType.DateTimeValue "/> , <see cref="DataSourceSchemaPropertyType.DateTimeOffsetValue"/> excluded property names, or an empty list.</returns>
        public string[] GetAllExcludedDateTimeProperties()
        {
            return GetMatchingExcludedProperties(new Func<DataSourceSchemaPropertyType, bool>(IsDateTimeType), null);
        }

        /// <summary>
        /// Gets the first <see cref="DataSourceSchemaPropertyType.DateTimeValue "/> , <see cref="DataSourceSchemaPropertyType.DateTimeOffsetValue"/> property, if any.  Returns <b>Null</b> if there are no such properties.
        /// </summary>
        /// <returns><see cref="string"/> The name of the first property, otherwise <b>Null</b>.</returns>
        public string GetFirstDateTimeProperty()
        {
            string[] list = GetAllDateTimeProperties();
            if (list.Length == 0)
                return null;

            return list[0];
        }

        /// <summary>
        /// Gets the first <see cref="DataSourceSchemaPropertyType.StringValue"/> property, if any. Returns <b>Null</b> if there are no such properties.
        /// </summary>
        /// <returns><see cref="string"/>The name of the first property, otherwise <b>Null</b>.</returns>
        public string GetFirstStringProperty()
        {
            string[] list = GetAllStringProperties();
            if (list.Length == 0)
                return null;

            return list[0];
        }

        /// <summary>
        /// Returns true iff <see cref="GetAllDateTimeProperties"/> returns a list with items.
        /// </summary>
        /// <returns><b>True</b> if items are available, otherwise <b>False</b>.</returns>
        public bool HasDateTimeProperties()
        {
            return GetAllDateTimeProperties().Length > 0;
        }

        [Unowned]
        private bool IsNumericType(DataSourceSchemaPropertyType type)
        {
            if (type == DataSourceSchemaPropertyType.IntValue ||
                        type == DataSourceSchemaPropertyType.LongValue ||
                        type == DataSourceSchemaPropertyType.ShortValue ||
                        type == DataSourceSchemaPropertyType.SingleValue ||
                        type == DataSourceSchemaPropertyType.DoubleValue ||
                        type == DataSourceSchemaPropertyType.DecimalValue ||
                        type == DataSourceSchemaPropertyType.ByteValue)
            {
                return true;
            }

            return false;
        }

        [Unowned]
        private bool IsObjectType(DataSourceSchemaPropertyType type)
        {
            if (type == DataSourceSchemaPropertyType.ObjectValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true iff the property values are monotonically increasing for the first few items.
        /// </summary>
        /// <param name="provider">The data source the property is in.</param>
        /// <param name="property">The property in question.</param>
        /// <param name="monotonicCheckAmount">How many items to evaluate.</param>
        /// <returns><b>True</b> if monotonic, otherwise <b>False</b></returns>
        public bool IsMonotonic(IDataSourceLocalDataProvider provider, string property, int monotonicCheckAmount)
        {
            if (provider == null)
                return false;

            bool increasing = false;
            bool hasStarted = false;
            int amount = provider.ActualCount;
            // Only the first monotonicCheckAmount items are read; with fewer than two items the
            // loop never compares and the result is true.
            for (int i = 0; i < Math.Min(amount, monotonicCheckAmount); i++)
            {
                if (i != 0)
                {
                    double first = CoerceToDouble(provider.GetItemValue(provider.GetItemAtIndex(i - 1), property));
                    double second = CoerceToDouble(provider.GetItemValue(provider.GetItemAtIndex(i), property));

                    // The direction is set by the first pair of unequal neighbours, so leading
                    // repeats are skipped.
                    if (!hasStarted && first != second)
                    {
                        increasing = second > first;
                        hasStarted = true;
                    }

                    // Equal neighbours are allowed anywhere, so 1, 2, 2, 3 counts as monotonic; a
                    // later step against the direction returns false.
                    if (first != second)
                    {
                        if (hasStarted && (second > first) != increasing)
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true iff the property values are evenly spaced (difference between the first two) for the first few items.
        /// </summary>
        /// <param name="provider">The data source the property is in.</param>
        /// <param name="property">The property in question.</param>
        /// <param name="evenlySpacedCheckAmount">How many items to evaluate.</param>
        /// <returns><b>True</b> if evenly spaced, otherwise <b>False</b></returns>
        public bool IsEvenlySpaced(IDataSourceLocalDataProvider provider, string property, int evenlySpacedCheckAmount)
        {
            if (provider == null)
                return false;

            bool hasStarted = false;
            double difference = 0;
            int amount = provider.ActualCount;
            for (int i = 0; i < Math.Min(amount, evenlySpacedCheckAmount); i++)
            {
                if (i != 0)
                {
                    double first = CoerceToDouble(provider.GetItemValue(provider.GetItemAtIndex(i - 1), property));
                    double second = CoerceToDouble(provider.GetItemValue(provider.GetItemAtIndex(i), property));

                    // The spacing is the first non-zero step. Leading equal values are skipped,
                    // but once started a step of zero breaks the spacing: 1, 3, 5 passes with
                    // difference 2, while 1, 3, 3 fails.
                    if (!hasStarted && first != second)
                    {
                        difference = Math.Abs(second - first);
                        hasStarted = true;
                    }
                    else if (hasStarted)
                    {
                        // Steps are compared by absolute size within 1e-06, so 1, 3, 1 also passes
                        // as evenly spaced; monotonicity is a separate check.
                        if (Math.Abs(Math.Abs(second - first) - difference) > 1e-06)
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the first candidate that passes checkDistinct, in schema order. When the source
        /// has more than distinctCheckThreshold items no check runs and null is returned, so large
        /// sources never yield a distinct property.
        /// </summary>
        private string GetFirstMatchingDistinctProperty(int distinctCheckThreshold, Func<DataSourceSchemaPropertyType, bool> match, Func<string, DataSourceSchemaPropertyType, bool> checkDistinct)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            
            if (ds.ActualSchema == null)
                return null; 

            string[] list = GetMatchingProperties(match, null);
            if (list.Length == 0)
                return null;

            // The threshold bounds the row count instead of truncating the scan; the distinct
            // checks themselves read every row.
            if (ds.ActualCount > distinctCheckThreshold)
                return null;

            for (int i = 0; i < list.Length; i++)
            {
                if (checkDistinct(list[i], GetPropertyType(list[i])))
                {
                    return list[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the first <see cref="DataSourceSchemaPropertyType.StringValue"/> property, up to distinctCheckThreshold count, which is distinct with regards to other values.
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>The first property which is distinct, or <b>Null</b>.</returns>
        public string GetFirstDistinctStringProperty(int distinctCheckThreshold)
        {
            return GetFirstMatchingDistinctProperty(distinctCheckThreshold, 
                (DataSourceSchemaPropertyType p) => { return p == DataSourceSchemaPropertyType.StringValue; }, IsStringPropertyDistinct);
        }

        /// <summary>
        /// Gets the first numeric property, up to distinctCheckThreshold count, which is distinct with regards to other values.
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>The first property which is distinct, or <b>Null</b>.</returns>
        public string GetFirstDistinctNumericProperty(int distinctCheckThreshold)
        {
            return GetFirstMatchingDistinctProperty(distinctCheckThreshold, 
                (DataSourceSchemaPropertyType p) => { return IsNumericType(p); }, IsNumericPropertyDistinct);
        }

        /// <summary>
        /// Gets the first numeric property, up to distinctCheckThreshold count, which is distinct with regards to other values, and monotonic.
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>The first property which is distinct, or <b>Null</b>.</returns>
        public string GetFirstDistinctMonotonicNumericProperty(int distinctCheckThreshold)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            // The source is read once here and reused inside the lambda. The threshold also caps
            // how many items IsMonotonic looks at.
            return GetFirstMatchingDistinctProperty(distinctCheckThreshold, 
                (DataSourceSchemaPropertyType p) => { return IsNumericType(p); }, 
                (string p, DataSourceSchemaPropertyType t) => { return IsNumericPropertyDistinct(p, t) && IsMonotonic(ds, p, distinctCheckThreshold); });
        }

        /// <summary>
        /// Gets the first numeric property, up to distinctCheckThreshold count, which is distinct with regards to other values, and monotonic and evenly spaced.
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>The first property which is distinct, or <b>Null</b>.</returns>
        public string GetFirstDistinctMonotonicNumericPropertyWithEvenSpacing(int distinctCheckThreshold)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            return GetFirstMatchingDistinctProperty(distinctCheckThreshold, 
                (DataSourceSchemaPropertyType p) => { return IsNumericType(p); }, 
                (string p, DataSourceSchemaPropertyType t) => { return IsNumericPropertyDistinct(p, t) && IsMonotonic(ds, p, distinctCheckThreshold) && IsEvenlySpaced(ds, p, distinctCheckThreshold); });
        }

        /// <summary>
        /// Gets a list of all numeric properties, up to the distinctCheckThreshold count, which are distinct with regards to other values, and monotonic..
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>All properties which are distinct, or an empty list.</returns>
        public string[] GetAllDistinctMonotonicNumericProperties(int distinctCheckThreshold)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            // Unlike the GetFirstDistinct methods, there is no row-count cutoff here: every row is
            // scanned for distinctness, while monotonicity looks only at the first
            // distinctCheckThreshold items.
            return GetMatchingProperties((DataSourceSchemaPropertyType p) => { return IsNumericType(p); },
                (string p) => { return IsNumericPropertyDistinct(p, GetPropertyType(p)) && IsMonotonic(ds, p, distinctCheckThreshold); });
        }

        /// <summary>
        /// Gets a list of all numeric properties, which are excluded, up to the distinctCheckThreshold count, which are distinct with regards to other values and monotonic, should only be called after GetAllDistinctMonotonicNumericProperties.
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>All excluded properties which are distinct, or an empty list.</returns>
        public string[] GetAllExcludedDistinctMonotonicNumericProperties(int distinctCheckThreshold)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            return GetMatchingExcludedProperties((DataSourceSchemaPropertyType p) => { return IsNumericType(p); },
                (string p) => { return IsNumericPropertyDistinct(p, GetPropertyType(p)) && IsMonotonic(ds, p, distinctCheckThreshold); });
        }

        /// <summary>
        /// Gets the first DateTime property, up to distinctCheckThreshold count, which is distinct with regards to other values.
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>The first property which is distinct, or <b>Null</b>.</returns>
        public string GetFirstDistinctDateTimeProperty(int distinctCheckThreshold)
        {
            return GetFirstMatchingDistinctProperty(distinctCheckThreshold,
                (DataSourceSchemaPropertyType p) => { return IsDateTimeType(p); }, IsDateTimePropertyDistinct);
        }

        /// <summary>
        /// Gets the first String property, preferring a distinct one over others, but will return a non-distinct one if there is not enough data to determine such a distinction.
        /// </summary>
        /// <param name="distinctCheckThreshold">The maximum number of values to compare with before giving up.</param>
        /// <returns>The first String, preferring distinct properties.</returns>
        public string GetFirstStringPropertyPreferringDistinct(int distinctCheckThreshold)
        {
            // The distinct check returns null for sources larger than the threshold, so the plain
            // first string property is the fallback.
            string distinctP = GetFirstDistinctStringProperty(distinctCheckThreshold);
            if (distinctP != null)
                return distinctP;

            string[] propertyNames = GetAllStringProperties();
            if (propertyNames.Length == 0)
                return null;

            return propertyNames[0];
        }

        /// <summary>
        /// Gets a user friendly string for the title of the series, preferring user defined titles if possible.
        /// </summary>
        /// <param name="specificItem">If there is a title on an item in the source, this will look to that item and not the first non-null one found.</param>
        /// <returns>A title such as [seriestitle/contributors]</returns>
        public string GetTitleString(object specificItem, string[] specificProperties)
        {
            return this.GetTitleStringWithSeparator(specificItem, specificProperties, " - ");
        }

        /// <summary>
        /// Gets a user friendly string for the title of the series, preferring user defined titles if possible.
        /// </summary>
        /// <param name="specificItem">If there is a title on an item in the source, this will look to that item and not the first non-null one found.</param>
        /// <param name="separator">The separator to use when there are multiple identifiers.</param>
        /// <returns>A title such as [seriestitle/contributors]</returns>
        public string GetTitleStringWithSeparator(object specificItem, string[] specificProperties, string separator)
        {
            // Title sources, in order of preference: SeriesTitle/value intents on the given
            // properties, then the value of a property carrying a bare SeriesTitle intent, then
            // the parent adapter's title, then a "label" or "title" string property read from the
            // given item.
            IDataSourceLocalDataProvider provider = Owner.GetCurrentDataSource();
            String titleString = null;

            if (titleString == null && specificProperties != null)
            {
                String last = null;
                for (int i = 0; i < specificProperties.Length; i++)
                {
                    String value = GetPropertyIntentValue(DataSeriesIntent.SeriesTitle.ToString(), specificProperties[i]);

                    // The first property's intent value is taken even if it is null, in which case
                    // the next non-null value starts the title. Consecutive repeats and blank
                    // values are skipped, so values "Sales", "Sales" and "Cost" give "Sales -
                    // Cost" with the default separator.
                    if (titleString == null)
                    {
                        titleString = value;
                        last = value;
                        continue;
                    }
                    else if (value != null)
                    {
                        if (value.Trim().Length > 0 && value != last)
                        {
                            titleString += separator + value;                            
                        }
                        last = value;
                    }
                }
            }

            if (titleString == null)
            {
                string[] titlePropertyNames = GetAllPropertiesWithValuelessIntent(DataSeriesIntent.SeriesTitle.ToString());
                if (titlePropertyNames != null && titlePropertyNames.Length > 0)
                {
                    titleString = titlePropertyNames[0];
                    titleString = ExtractTitle(specificItem, provider, titleString);
                }
            }

            if (titleString == null && GetParentTitle() != null)
            {
                titleString = GetParentTitle();
            }

            if (titleString == null && specificItem != null)
            {
                // Look for properties of title and label
                string[] allPropertyNames = GetAllStringProperties();
                // No break, so when both "label" and "title" exist, the one later in schema order
                // wins. The match is case-insensitive.
                foreach (string pname in allPropertyNames)
                {
                    if (pname != null)
                    {
                        if (pname.ToLower().Equals("label") || pname.ToLower().Equals("title"))
                        {
                            titleString = pname;
                        }
                    }
                }
                
                if (titleString != null)
                {
                    titleString = ExtractTitle(specificItem, provider, titleString);
                }
            }

            return titleString;
        }

        private string ExtractTitle(object specificItem, IDataSourceLocalDataProvider provider, string titleString)
        {
            // With an item the title comes from that item, and if its value is null the property
            // name itself is kept. Without an item the first non-null value in the source is used.
            if (specificItem != null)
            {
                object value = provider.GetItemValue(specificItem, titleString);
                if (value != null)
                    titleString = value.ToString();
            }
            else
            {
                object value = GetNonNullPropertyValue(titleString);
                if (value != null)
                    titleString = value.ToString();
            }

            return titleString;
        }

        /// <summary>
        /// Gets the first value of the property name in the data source which is not <b>null</b>.
        /// </summary>
        /// <param name="propertyName">The name of the property to examine.</param>
        /// <returns>An object which represents the non-null property.</returns>
        public object GetNonNullPropertyValue(string propertyName)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            // Scans every row in source order and returns null when all values are null or the
            // source is empty.
            for (int i = 0; i < ds.ActualCount; i++)
            {
                object value = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                if (value != null)
                    return value;
            }

            return null;
        }

        #region DistinctChecking
        [Unowned]
        private bool IsStringPropertyDistinct(string propertyName, DataSourceSchemaPropertyType type)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            HashSet<string> uniqueCheck = new HashSet<string>();
            for (int i = 0; i < ds.ActualCount; i++)
            {
                // A null value is stored once, so a second null counts as a repeat. The whole
                // source is scanned, not only up to a threshold.
                String value = (String)ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                if (uniqueCheck.Contains(value))
                    return false;

                uniqueCheck.Add(value);
            }

            return true;
        }

        [Unowned]
        private bool IsDateTimePropertyDistinct(string propertyName, DataSourceSchemaPropertyType type)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();
            HashSet<DateTime> uniqueCheck = new HashSet<DateTime>();
            for (int i = 0; i < ds.ActualCount; i++)
            {
                DateTime value;
                object valueObj = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                // Null becomes DateTime.MinValue, so two nulls, or a null and a real MinValue,
                // count as duplicates.
                if (valueObj == null)
                    value = DateTime.MinValue;
                else if (valueObj is DateTimeOffset)
                    value = ((DateTimeOffset)valueObj).UtcDateTime;
                else
                    value = Convert.ToDateTime(valueObj);

                if (uniqueCheck.Contains(value))
                    return false;

                uniqueCheck.Add(value);
            }

            return true;
        }

        /// <summary>
        /// Converts the value to a double.
        /// </summary>
        /// <param name="value_">The value to convert.</param>
        /// <returns>A double representation of the object passed in.</returns>
        public double CoerceToDouble(object value_)
        {
            return Convert.ToDouble(value_);
        }

        [Unowned]
        private bool IsNumericPropertyDistinct(string propertyName, DataSourceSchemaPropertyType propertyType)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();

            // Integral types are compared as long. A null becomes Int64.MinValue, so two nulls
            // count as a duplicate.
            if (propertyType == DataSourceSchemaPropertyType.ShortValue || 
                propertyType == DataSourceSchemaPropertyType.IntValue || 
                propertyType == DataSourceSchemaPropertyType.LongValue)
            {
                HashSet<long> uniqueCheck = new HashSet<long>();
                for (int i = 0; i < ds.ActualCount; i++)
                {
                    long value;

                    object valueObj = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                    if (valueObj == null)
                        value = Int64.MinValue;
                    else
                        value = Convert.ToInt64(valueObj);

                    if (uniqueCheck.Contains(value))
                        return false;

                    uniqueCheck.Add(value);
                }

                return true;
            }
            else if (propertyType == DataSourceSchemaPropertyType.SingleValue || 
                propertyType == DataSourceSchemaPropertyType.DoubleValue)
            {
                HashSet<double> uniqueCheck = new HashSet<double>();
                for (int i = 0; i < ds.ActualCount; i++)
                {
                    double value;

                    object valueObj = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                    // Null becomes NaN. HashSet<double> treats NaN as equal to itself, so two
                    // nulls count as a duplicate.
                    if (valueObj == null)
                        value = Double.NaN;
                    else
                        value = this.CoerceToDouble(valueObj);

                    if (uniqueCheck.Contains(value))
                        return false;

                    uniqueCheck.Add(value);
                }

                return true;
            }
            else if (propertyType == DataSourceSchemaPropertyType.DecimalValue)
            {
                HashSet<decimal> uniqueCheck = new HashSet<decimal>();
                for (int i = 0; i < ds.ActualCount; i++)
                {
                    decimal value;

                    object valueObj = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                    if (valueObj == null)
                        value = Decimal.MinValue;
                    else
                        value = Convert.ToDecimal(valueObj);

                    if (uniqueCheck.Contains(value))
                        return false;

                    uniqueCheck.Add(value);
                }

                return true;
            }

            // ByteValue and any other type fall through here and are never treated as distinct, so
            // byte columns are not chosen by the distinct searches.
            return false;
        }

        /// <summary>
        /// Returns whether or not a numeric column is mostly unique.  IE, most values are different.
        /// </summary>
        /// <param name="numericColumn">The name of the column to check.</param>
        /// <returns><b>True</b> if the numeric column has mostly unique values.</returns>
        public bool NumericColumnHasDiverseValues(string numericColumn)
        {
            IDataSourceLocalDataProvider ds = Owner.GetCurrentDataSource();

            DataSourceSchemaPropertyType propertyType = GetPropertyType(numericColumn);
            string propertyName = numericColumn;

            List<double> diversityValues = new List<double>();


            // Unlike IsNumericPropertyDistinct, these checks are separate ifs and gather every row
            // into doubles; an unhandled type such as ByteValue leaves the list empty, and the
            // column then counts as diverse.
            if (propertyType == DataSourceSchemaPropertyType.ShortValue ||
                propertyType == DataSourceSchemaPropertyType.IntValue ||
                propertyType == DataSourceSchemaPropertyType.LongValue)
            {
                for (int i = 0; i < ds.ActualCount; i++)
                {
                    long value;

                    object valueObj = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                    // A null becomes Int64.MinValue, which sorts first.
                    if (valueObj == null)
                        value = Int64.MinValue;
                    else
                        value = Convert.ToInt64(valueObj);

                    diversityValues.Add(value);
                }
            }
            if (propertyType == DataSourceSchemaPropertyType.SingleValue ||
                propertyType == DataSourceSchemaPropertyType.DoubleValue)
            {
                for (int i = 0; i < ds.ActualCount; i++)
                {
                    double value;

                    object valueObj = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                    if (valueObj == null)
                        value = Double.NaN;
                    else
                        value = this.CoerceToDouble(valueObj);

                    diversityValues.Add(value);
                }
            }
            if (propertyType == DataSourceSchemaPropertyType.DecimalValue)
            {
                for (int i = 0; i < ds.ActualCount; i++)
                {
                    decimal value;

                    object valueObj = ds.GetItemValue(ds.GetItemAtIndex(i), propertyName);
                    if (valueObj == null)
                        value = Decimal.MinValue;
                    else
                        value = Convert.ToDecimal(valueObj);

                    diversityValues.Add((double)value);
                }
            }

            diversityValues.Sort();
            
            // The values are sorted; if any value lies within 5% of its predecessor, the values are not diverse.
            for (int i = 1; i < diversityValues.Count; i++)
            {
                double lastVal = diversityValues[i - 1];
                double val = diversityValues[i];

                // The gap is relative to the larger value. With 100 and 104, 4 / 104 is about
                // 0.038, below 0.05, so the column is not diverse. With 100 and 110 the ratio is
                // about 0.091, so it is.
                if (val == lastVal || Math.Abs(val - lastVal) / Math.Max(Math.Abs(val), Math.Abs(lastVal)) < 0.05)
                    return false;
            }        

            return true;
        }

        /// <summary>
        /// Returns whether or not a numeric column has a range of near values, or all the same.
        /// </summary>
        /// <param name="numericColumn">The name of the column to check.</param>
        /// <returns><b>True</b> if the numeric column has no range or close to it, otherwise <b>False</b>.</returns>
        public bool NumericColumnHasNoRange(IDataSourceLocalDataProvider dataProvider, string numericColumn, int checkAmount)
        {
            DataSourceSchemaPropertyType propertyType = GetPropertyType(numericColumn);
            string propertyName = numericColumn;
            
            List<double> values = new List<double>();

            if (propertyType == DataSourceSchemaPropertyType.ShortValue ||
                propertyType == DataSourceSchemaPropertyType.IntValue ||
                propertyType == DataSourceSchemaPropertyType.LongValue)
            {
                for (int i = 0; i < dataProvider.ActualCount; i++)
                {
                    long value;

                    object valueObj = dataProvider.GetItemValue(dataProvider.GetItemAtIndex(i), propertyName);
                    if (valueObj == null)
                        value = Int64.MinValue;
                    else
                        value = Convert.ToInt64(valueObj);

                    values.Add(value);
                }
            }
            if (propertyType == DataSourceSchemaPropertyType.SingleValue ||
                propertyType == DataSourceSchemaPropertyType.DoubleValue)
            {
                for (int i = 0; i < dataProvider.ActualCount; i++)
                {
                    double value;

                    object valueObj = dataProvider.GetItemValue(dataProvider.GetItemAtIndex(i), propertyName);
                    if (valueObj == null)
                        value = Double.NaN;
                    else
                        value = this.CoerceToDouble(valueObj);

                    values.Add(value);
                }
            }
            if (propertyType == DataSourceSchemaPropertyType.DecimalValue)
            {
                for (int i = 0; i < dataProvider.ActualCount; i++)
                {
                    decimal value;

                    object valueObj = dataProvider.GetItemValue(dataProvider.GetItemAtIndex(i), propertyName);
                    if (valueObj == null)
                        value = Decimal.MinValue;
                    else
                        value = Convert.ToDecimal(valueObj);

                    values.Add((double)value);
                }
            }
            
            // A starting max of Double.MinValue is the lowest double, so any real value moves both
            // bounds.
            double min = Double.MaxValue;
            double max = Double.MinValue;

            // Values are gathered from every row, but only the first checkAmount are compared.
            // NaN, from a null float or double, is skipped.
            for (int i = 0; i < Math.Min(values.Count, checkAmount); i++)
            {
                double val = values[i];
                if (!Double.IsNaN(val))
                {
                    min = Math.Min(val, min);
                    max = Math.Max(val, max);

                    // Returns false as soon as the spread exceeds 1e-07, so 5, 5, 5.0000001 still
                    // counts as having no range, and 5, 6 does not.
                    if (max - min > 1e-07)
                        return false;
                }
            }

            // If every checked value was skipped, or checkAmount is zero, min is still
            // Double.MaxValue and max Double.MinValue. Their difference is large and positive, so
            // the result is false.
            if (max - min < 1e-07)
                return true;

            return false;
        }

        /// <summary>
        /// Returns whether the data values should be plotted with a logarithmic scale. Always returns <b>True</b>.
        /// </summary>
        /// <param name="provider">The data source to in question.</param>
        /// <param name="propertyName">The propery name to check.</param>
        /// <returns><b>True</b>.</returns>
        public bool ShouldUseLogarithmicScale(IDataSourceLocalDataProvider provider, string propertyName)
        {
            // Ignores both arguments.
            return true;
        }
        #endregion
    }
}
