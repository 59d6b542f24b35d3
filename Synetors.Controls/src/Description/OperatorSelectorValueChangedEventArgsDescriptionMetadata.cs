/*
 * Registers OperatorSelectorValueChangedEventArgs with four entries. OldValue and NewValue are
 * typed as string-backed ColumnComparisonConditionOperatorType values. Each of them has a
 * companion "@names" entry listing the allowed names separated by semicolons. No base metadata is
 * filled or registered first. The dictionary is built once, shared across contexts, and registered
 * with a constructor.
 */
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
	public class OperatorSelectorValueChangedEventArgsDescriptionMetadata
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
			{
				return;
			}
			
			context.MarkSeen(_metadata);
		}
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Colon-separated descriptor: ExportedType, then string, then the enum name
			// ColumnComparisonConditionOperatorType.
			metadata["OldValue"] = "ExportedType:string:ColumnComparisonConditionOperatorType";
			// Holds the same name list as NewValue@names below; editing only one lets the two
			// properties advertise different names.
			metadata["OldValue@names"] = "Equals;NotEquals;LessThan;LessThanOrEqualTo;GreaterThan;GreaterThanOrEqualTo;Top;Bottom;TopPercentile;BottomPercentile;True;False;Contains;DoesNotContain;StartsWith;DoesNotStartWith;EndsWith;DoesNotEndWith;Today;Tomorrow;Yesterday;NextWeek;ThisWeek;LastWeek;NextMonth;ThisMonth;LastMonth;NextQuarter;ThisQuarter;LastQuarter;NextYear;ThisYear;LastYear;YearToDate;Q1;Q2;Q3;Q4;Month;Year;Empty;NotEmpty;IsNull;IsNotNull;Custom";
			metadata["NewValue"] = "ExportedType:string:ColumnComparisonConditionOperatorType";
			metadata["NewValue@names"] = "Equals;NotEquals;LessThan;LessThanOrEqualTo;GreaterThan;GreaterThanOrEqualTo;Top;Bottom;TopPercentile;BottomPercentile;True;False;Contains;DoesNotContain;StartsWith;DoesNotStartWith;EndsWith;DoesNotEndWith;Today;Tomorrow;Yesterday;NextWeek;ThisWeek;LastWeek;NextMonth;ThisMonth;LastMonth;NextQuarter;ThisQuarter;LastQuarter;NextYear;ThisYear;LastYear;YearToDate;Q1;Q2;Q3;Q4;Month;Year;Empty;NotEmpty;IsNull;IsNotNull;Custom";
		}

		public static void Register(TypeDescriptionContext context)
		{
			
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OperatorSelectorValueChangedEventArgs", () =>
            {
                return new OperatorSelectorValueChangedEventArgsDescription();
            });
			context.Register("OperatorSelectorValueChangedEventArgs", _metadata);
		}
	}
}
