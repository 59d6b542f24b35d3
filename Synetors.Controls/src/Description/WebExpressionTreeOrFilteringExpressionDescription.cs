/*
 * Describes the element type used in expression tree operand arrays; it has no properties of its
 * own, and its metadata holds only the qualified client name.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExpressionTreeOrFilteringExpressionDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "WebExpressionTreeOrFilteringExpression";
			}
		}

		public WebExpressionTreeOrFilteringExpressionDescription() : base() { }

	}
	public class WebExpressionTreeOrFilteringExpressionDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			// There are no dependencies to register, so after the first build, marking this type
			// seen is all the work left.
			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExpressionTreeOrFilteringExpression";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The factory returns an instance with no state, since the class declares no fields.
			context.RegisterDescriptionConstructor("WebExpressionTreeOrFilteringExpression", () =>
			{
				return new WebExpressionTreeOrFilteringExpressionDescription();
			});
			context.Register("WebExpressionTreeOrFilteringExpression", _metadata);
		}
	}
}
