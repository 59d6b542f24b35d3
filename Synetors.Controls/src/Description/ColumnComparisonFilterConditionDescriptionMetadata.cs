/*
 * Builds and registers the ColumnComparisonFilterCondition metadata table. It layers its own
 * entries over the base filter condition entries. Register first runs the base Register, then
 * fills and marks the shared static dictionary in the context. It then adds a constructor that
 * returns a new description object, and files the table under the type name.
 */
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class ColumnComparisonFilterConditionDescriptionMetadata
    {
		private static Dictionary<string, string> _metadata = null;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// Base entries are copied in first, so the three entries below replace any base entry
			// that has the same key.
			ColumnFilterConditionDescriptionMetadata.FillMetadata(metadata);
			metadata["Operator"] = "ExportedType:string:ColumnComparisonConditionOperatorType" ;
			// The semicolon-separated list gives the names accepted for Operator, in order from
			// Equals through Custom.
			metadata["Operator@names"] = "Equals;NotEquals;LessThan;LessThanOrEqualTo;GreaterThan;GreaterThanOrEqualTo;Top;Bottom;TopPercentile;BottomPercentile;True;False;Contains;DoesNotContain;StartsWith;DoesNotStartWith;EndsWith;DoesNotEndWith;Today;Tomorrow;Yesterday;NextWeek;ThisWeek;LastWeek;NextMonth;ThisMonth;LastMonth;NextQuarter;ThisQuarter;LastQuarter;NextYear;ThisYear;LastYear;YearToDate;Q1;Q2;Q3;Q4;Month;Year;Empty;NotEmpty;IsNull;IsNotNull;Custom";
			metadata["ValueRef"] = "(w:Value,p:Value)DataRef" ;
			metadata["IsCaseSensitive"] = "Boolean" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Registers the base condition type in the context before this derived type's own
			// metadata and constructor are added.
			ColumnFilterConditionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ColumnComparisonFilterCondition", () =>
			{
				return new ColumnComparisonFilterConditionDescription();
			});
			context.Register("ColumnComparisonFilterCondition", _metadata);
        }
    }
}
