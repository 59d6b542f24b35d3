/*
 * Collects calculated members and renders them as MDX MEMBER definitions. AddMember records unique
 * names for CheckCacheMember lookups and, separately, alias-to-expression pairs, which
 * GetCalculatedMembers later passes through AddCalculatedMemberWithClause into one string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
	public class MdxCalculatedMembersCache
	{
		/// <summary>
		/// Unique names for CheckCacheMember; the Contains check in AddMember keeps them distinct.
		/// </summary>
		private IList<string> _registeredMembers = new List<string>();
		/// <summary>
		/// Keyed by query alias; the first expression added for an alias is kept and later ones are
		/// ignored.
		/// </summary>
		private IDictionary<string,string> _memberExpression = new Dictionary<string, string>();

		public static string GetCalculatedMembers(MdxCalculatedMembersCache calculatedMembersCache)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (var aliasExpressionPair in calculatedMembersCache.GetMemberAliasExpressionPairs())
			{
				AddCalculatedMemberWithClause(stringBuilder, aliasExpressionPair.Key, aliasExpressionPair.Value);
			}
			return stringBuilder.ToString();
		}

		public virtual void AddMember(string uniqueName, string queryAlias, string expression)
		{
			if (!_registeredMembers.Contains(uniqueName))
			{
				_registeredMembers.Add(uniqueName);
			}
			if (!_memberExpression.ContainsKey(queryAlias))
			{
				_memberExpression.Add(queryAlias,expression);
			}
		}

		public IEnumerable<KeyValuePair<string,string>> GetMemberAliasExpressionPairs()
		{
			// Yields lazily from the live dictionary, so adding members while the result is being
			// enumerated makes the enumerator throw.
			var enumerator =  _memberExpression.GetEnumerator();
			while (enumerator.MoveNext())
			{
				yield return enumerator.Current;
			}
		}

		public bool CheckCacheMember(string uniqueName)
		{
			return _registeredMembers.Contains(uniqueName);
		}

		private static void AddCalculatedMemberWithClause(StringBuilder stringBuilder, string alias, string expression)
		{
			stringBuilder.Append("MEMBER " + alias + " AS");
			stringBuilder.Append(System.Environment.NewLine);
			stringBuilder.Append(expression);
			stringBuilder.Append(System.Environment.NewLine);
		}
	}
}
