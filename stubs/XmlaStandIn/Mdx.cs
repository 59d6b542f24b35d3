// Part of the analysis-server stand-in (see XmlaStandInServer): reads the MDX that the XMLA client
// writes. It knows member references ([Dim].[Dim].&[key], [Dim].[Dim].[All], [Measures].[name]),
// .Members and .Children, sets in braces, tuples, CrossJoin, Hierarchize, AddCalculatedMembers,
// DrilldownLevel and DrilldownMember, NON EMPTY, DIMENSION PROPERTIES, FROM and WHERE.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace XmlaStandIn
{
    /// <summary>
    /// Parses an MDX SELECT into a Query. Tokenize splits the text into bracketed names, words and
    /// single symbols. Parse then walks the axes, FROM and WHERE, reading tokens through Peek, Next
    /// and Expect, which share one token position. ParseSet recursively turns each set into a list
    /// of member tuples, built from the StandInCube's dimensions and measures.
    /// </summary>
    public class Mdx
    {
        private readonly StandInCube _cube;
        private List<string> _tokens;
        private int _position;

        public Mdx(StandInCube cube)
        {
            _cube = cube;
        }

        public class Member
        {
            public Member(string dimension, string key, string measure)
            {
                Dimension = dimension;
                Key = key;
                Measure = measure;
            }

            public string Dimension { get; private set; }

            /// <summary>The member's key; null for the All member.</summary>
            public string Key { get; private set; }

            /// <summary>The measure's name when this is a member of [Measures].</summary>
            public string Measure { get; private set; }

            public string Hierarchy { get { return Measure != null ? "[Measures]" : "[" + Dimension + "].[" + Dimension + "]"; } }

            public string UniqueName
            {
                get { return Measure != null ? "[Measures].[" + Measure + "]" : Hierarchy + (Key == null ? ".[All]" : ".&[" + Key + "]"); }
            }

            public string Caption { get { return Measure ?? Key ?? "All"; } }

            public string LevelName
            {
                get { return Measure != null ? "[Measures].[MeasuresLevel]" : Hierarchy + (Key == null ? ".[(All)]" : ".[" + Dimension + "]"); }
            }

            public int LevelNumber { get { return Measure == null && Key != null ? 1 : 0; } }
        }

        public class AxisSet
        {
            public AxisSet()
            {
                Tuples = new List<List<Member>>();
            }

            public List<List<Member>> Tuples { get; set; }

            public bool NonEmpty { get; set; }
        }

        public class Query
        {
            public Query()
            {
                Axes = new List<AxisSet>();
                Slicer = new List<Member>();
            }

            public List<AxisSet> Axes { get; private set; }

            public string Cube { get; set; }

            public List<Member> Slicer { get; set; }
        }

        public Query Parse(string statement)
        {
            _tokens = Tokenize(statement);
            _position = 0;
            var query = new Query();
            Expect("SELECT");
            while (!IsWord("FROM"))
            {
                var axis = new AxisSet();
                if (IsWord("NON"))
                {
                    Next();
                    Expect("EMPTY");
                    axis.NonEmpty = true;
                }
                axis.Tuples = ParseSet();
                // The DIMENSION PROPERTIES list is skipped unread here, so the requested
                // properties have no effect, unlike a real server, which returns the properties
                // that were asked for.
                if (IsWord("DIMENSION"))
                {
                    while (!IsWord("ON"))
                    {
                        Next();
                    }
                }
                Expect("ON");
                Next();
                if (Peek() == ",")
                {
                    Next();
                }
                query.Axes.Add(axis);
            }
            Expect("FROM");
            query.Cube = Unbracket(Next());
            if (IsWord("WHERE"))
            {
                Next();
                query.Slicer = ParseSet().SelectMany(t => t).ToList();
            }
            return query;
        }

        private List<List<Member>> ParseSet()
        {
            string token = Peek();
            if (token == "{" || token == "(")
            {
                Next();
                string close = token == "{" ? "}" : ")";
                var items = new List<List<List<Member>>>();
                while (Peek() != close)
                {
                    items.Add(ParseSet());
                    if (Peek() == ",")
                    {
                        Next();
                    }
                }
                Next();
                if (token == "(")
                {
                    // A tuple: one member of each part.
                    return new List<List<Member>> { items.SelectMany(i => i.SelectMany(t => t)).ToList() };
                }
                return items.SelectMany(i => i).ToList();
            }
            if (!token.StartsWith("[", StringComparison.Ordinal))
            {
                string function = Next().ToUpperInvariant();
                Expect("(");
                var arguments = new List<List<List<Member>>>();
                while (Peek() != ")")
                {
                    arguments.Add(ParseSet());
                    if (Peek() == ",")
                    {
                        Next();
                    }
                }
                Next();
                switch (function)
                {
                    case "CROSSJOIN":
                        return arguments.Aggregate((a, b) => a.SelectMany(x => b.Select(y => x.Concat(y).ToList())).ToList());
                    case "DRILLDOWNLEVEL":
                        return arguments[0].SelectMany(t => new[] { t }.Concat(Children(t[t.Count - 1]).Select(c => t.Take(t.Count - 1).Concat(new[] { c }).ToList()))).ToList();
                    case "DRILLDOWNMEMBER":
                        var drilled = new HashSet<string>(arguments[1].SelectMany(t => t).Select(m => m.UniqueName));
                        return arguments[0].SelectMany(t => new[] { t }.Concat(drilled.Contains(t[t.Count - 1].UniqueName)
                            ? Children(t[t.Count - 1]).Select(c => t.Take(t.Count - 1).Concat(new[] { c }).ToList())
                            : Enumerable.Empty<List<Member>>())).ToList();
                    case "HIERARCHIZE":
                    case "ADDCALCULATEDMEMBERS":
                        return arguments[0];
                    default:
                        throw new NotSupportedException("The function " + function + " is not supported.");
                }
            }
            return ParseMemberReference().Select(m => new List<Member> { m }).ToList();
        }

        private List<Member> ParseMemberReference()
        {
            var parts = new List<string>();
            parts.Add(Unbracket(Next()));
            while (Peek() == ".")
            {
                Next();
                if (Peek() == "&")
                {
                    Next();
                    parts.Add("&" + Unbracket(Next()));
                }
                else
                {
                    parts.Add(Next());
                }
            }
            string suffix = parts[parts.Count - 1].ToUpperInvariant();
            bool members = suffix == "MEMBERS" || suffix == "ALLMEMBERS";
            bool children = suffix == "CHILDREN";
            if (members || children)
            {
                parts.RemoveAt(parts.Count - 1);
            }
            parts = parts.Select(p => p.StartsWith("[", StringComparison.Ordinal) ? Unbracket(p) : p).ToList();
            if (parts[0] == "Measures")
            {
                if (parts.Count == 1 || members)
                {
                    return _cube.Measures.Select(m => new Member(null, null, m)).ToList();
                }
                return new List<Member> { new Member(null, null, parts[1]) };
            }
            string dimension = parts[0];
            if (!_cube.Dimensions.ContainsKey(dimension))
            {
                throw new InvalidOperationException("The dimension '" + dimension + "' does not exist.");
            }
            var all = new Member(dimension, null, null);
            var keys = _cube.Dimensions[dimension].Select(k => new Member(dimension, k, null)).ToList();
            string last = parts[parts.Count - 1];
            if (last.StartsWith("&", StringComparison.Ordinal))
            {
                return new List<Member> { new Member(dimension, last.Substring(1), null) };
            }
            if (members)
            {
                // [Dim].[Dim].Members gives all members; a level's .Members gives that level's.
                if (parts.Count <= 2)
                {
                    return new[] { all }.Concat(keys).ToList();
                }
                return last == "(All)" ? new List<Member> { all } : keys;
            }
            return children ? keys : new List<Member> { all };
        }

        private IEnumerable<Member> Children(Member member)
        {
            if (member.Measure != null || member.Key != null)
            {
                return Enumerable.Empty<Member>();
            }
            return _cube.Dimensions[member.Dimension].Select(k => new Member(member.Dimension, k, null));
        }

        private static string Unbracket(string token)
        {
            return token.StartsWith("[", StringComparison.Ordinal) ? token.Substring(1, token.Length - 2).Replace("]]", "]") : token;
        }

        private string Peek()
        {
            return _position < _tokens.Count ? _tokens[_position] : string.Empty;
        }

        private string Next()
        {
            if (_position >= _tokens.Count)
            {
                throw new FormatException("The MDX statement ends too early.");
            }
            return _tokens[_position++];
        }

        private bool IsWord(string word)
        {
            return string.Equals(Peek(), word, StringComparison.OrdinalIgnoreCase);
        }

        private void Expect(string token)
        {
            string next = Next();
            if (!string.Equals(next, token, StringComparison.OrdinalIgnoreCase))
            {
                throw new FormatException("'" + token + "' was expected in the MDX statement, not '" + next + "'.");
            }
        }

        private static List<string> Tokenize(string text)
        {
            var tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '[')
                {
                    var sb = new StringBuilder("[");
                    i++;
                    while (i < text.Length)
                    {
                        if (text[i] == ']' && i + 1 < text.Length && text[i + 1] == ']')
                        {
                            sb.Append("]]");
                            i += 2;
                        }
                        else if (text[i] == ']')
                        {
                            break;
                        }
                        else
                        {
                            sb.Append(text[i++]);
                        }
                    }
                    sb.Append(']');
                    i++;
                    tokens.Add(sb.ToString());
                }
                else if (char.IsLetterOrDigit(c) || c == '_')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                    {
                        i++;
                    }
                    tokens.Add(text.Substring(start, i - start));
                }
                else
                {
                    tokens.Add(c.ToString());
                    i++;
                }
            }
            return tokens;
        }
    }
}
