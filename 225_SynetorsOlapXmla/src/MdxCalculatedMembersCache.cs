/*
 * Collects calculated members keyed by query alias and renders them as MDX "MEMBER alias AS
 * expression" definitions for a WITH clause. AddMember records each unique name and stores the
 * first expression seen for each alias. GetCalculatedMembers then walks those alias/expression
 * pairs and appends one definition per pair.
 */
namespace Synetors.Olap.Xmla
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class MdxCalculatedMembersCache
    {
        /// <summary>
        /// Returns an empty string when no expression is stored, which lets the query builder leave
        /// out the WITH keyword.
        /// </summary>
        public static string GetCalculatedMembers(MdxCalculatedMembersCache calculatedMembersCache)
        {
            StringBuilder mdxBuilder = new StringBuilder();
            foreach (var pair in calculatedMembersCache.GetMemberAliasExpressionPairs())
            {
                AddCalculatedMemberWithClause(mdxBuilder, pair.Key, pair.Value);
            }

            return mdxBuilder.ToString();
        }
        /// <summary>
        /// Repeats are ignored on both sides: a unique name is listed once, and a later expression
        /// for an existing alias is dropped, so the first one wins.
        /// </summary>
        public virtual void AddMember(string uniqueName, string queryAlias, string expression)
        {
            if (!this._registeredMembers.Contains(uniqueName))
            {
                this._registeredMembers.Add(uniqueName);
            }

            if (!this._memberExpression.ContainsKey(queryAlias))
            {
                this._memberExpression[queryAlias] = expression;
            }
        }
        public IEnumerable<KeyValuePair<string, string>> GetMemberAliasExpressionPairs()
        {
            foreach (var val in this._memberExpression)
            {
                yield return val;
            }
        }
        /// <summary>
        /// Looks up registered unique names, not aliases.
        /// </summary>
        public bool CheckCacheMember(string uniqueName)
        {
            return this._registeredMembers.Contains(uniqueName);
        }
        private static void AddCalculatedMemberWithClause(StringBuilder stringBuilder, string alias, string expression)
        {
            // For alias "[M]" and expression "1+1" this emits "MEMBER [M] AS", a newline, "1+1"
            // and a newline, so consecutive definitions never run together.
            stringBuilder.Append("MEMBER " + alias + " AS" + Environment.NewLine);
            stringBuilder.Append(expression);
            stringBuilder.Append(Environment.NewLine);
        }

        private IList<string> _registeredMembers = new List<string>();

        private IDictionary<string, string> _memberExpression = new Dictionary<string, string>();
    }
}
