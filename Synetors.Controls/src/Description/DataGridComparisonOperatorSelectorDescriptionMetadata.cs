/*
 * Builds a table of property type descriptors for the comparison-operator selector once, then
 * registers that table and a factory for DataGridComparisonOperatorSelectorDescription with a
 * TypeDescriptionContext under the key "DataGridComparisonOperatorSelector". Register calls
 * EnsureMetadata first. EnsureMetadata fills the shared static dictionary on first use. For a
 * context that does not yet report the dictionary, it also registers metadata for the
 * event-argument types that the selector's events use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
    public class DataGridComparisonOperatorSelectorDescriptionMetadata
    {
        /// <summary>
        /// Static and shared: it is built on the first Register call, and the same instance is then
        /// passed to every context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            // When the context reports that it already holds this dictionary, MarkSeen and the
            // event-argument registrations below are skipped.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);

            // OpenedRef reuses the Opening handler and argument types in FillMetadata, so these
            // three calls cover the argument types of all four events.
            OperatorSelectorValueChangedEventArgsDescriptionMetadata.Register(context);
			OperatorSelectorOpeningEventArgsDescriptionMetadata.Register(context);
			OperatorSelectorClosingEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata){
            // Each value is a colon-separated type descriptor. The matching "@names" entry lists
            // the allowed member names, separated by semicolons.
            metadata["Value"] = "ExportedType:string:ColumnComparisonConditionOperatorType";
            metadata["Value@names"] = "Equals;NotEquals;LessThan;LessThanOrEqualTo;GreaterThan;GreaterThanOrEqualTo;Top;Bottom;TopPercentile;BottomPercentile;True;False;Contains;DoesNotContain;StartsWith;DoesNotStartWith;EndsWith;DoesNotEndWith;Today;Tomorrow;Yesterday;NextWeek;ThisWeek;LastWeek;NextMonth;ThisMonth;LastMonth;NextQuarter;ThisQuarter;LastQuarter;NextYear;ThisYear;LastYear;YearToDate;Q1;Q2;Q3;Q4;Month;Year;Empty;NotEmpty;IsNull;IsNotNull;Custom";
            metadata["CustomFilterID"] = "String";
            metadata["CustomFilterIndex"] = "Number:int";
            metadata["DataType"] = "ExportedType:string:DataSourceSchemaPropertyType";
            metadata["DataType@names"] = "StringValue;IntValue;BooleanValue;LongValue;ShortValue;DoubleValue;DecimalValue;SingleValue;DateTimeValue;DateTimeOffsetValue;ByteValue;ObjectValue";
            metadata["MaxHeight"] = "Number:int";
            metadata["TextColor"] = "Brush";
            metadata["Background"] = "Brush";
            // Each event entry pairs an EventRef descriptor (handler type, then client event name)
            // with an "@args" key naming the argument type registered in EnsureMetadata.
            metadata["ValueChangedRef"] = "EventRef:OperatorSelectorValueChangedEventHandler:valueChanged";
            metadata["ValueChangedRef@args"] = "OperatorSelectorValueChangedEventArgs";
            metadata["OpeningRef"] = "EventRef:OperatorSelectorOpeningEventHandler:opening";
            metadata["OpeningRef@args"] = "OperatorSelectorOpeningEventArgs";
            metadata["OpenedRef"] = "EventRef:OperatorSelectorOpeningEventHandler:opened";
            metadata["OpenedRef@args"] = "OperatorSelectorOpeningEventArgs";
            metadata["ClosingRef"] = "EventRef:OperatorSelectorClosingEventHandler:closing";
            metadata["ClosingRef@args"] = "OperatorSelectorClosingEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
		{
			// This must run before context.Register, because on the first call it creates
			// _metadata; otherwise a null table would be registered.
			EnsureMetadata(context);
			// The key must match DataGridComparisonOperatorSelectorDescription.Type so that the
			// factory and the metadata line up with that description.
			context.RegisterDescriptionConstructor("DataGridComparisonOperatorSelector", () =>
			{
				return new DataGridComparisonOperatorSelectorDescription();
			});
			context.Register("DataGridComparisonOperatorSelector", _metadata);
		}
    }
}
