/*
 * Builds and registers the property-type table for the NumberFormatSpecifier description.
 * FillMetadata starts from the base format specifier entries, adds one descriptor string per
 * number-formatting property, then appends the double-underscore entries. Register registers the
 * base type first. It then builds a single static dictionary on first use, records a constructor
 * for new descriptions, and registers that dictionary under the type name.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
	public class NumberFormatSpecifierDescriptionMetadata
	{
		/// <summary>
		/// Built once on first use and then reused, so every context receives this same dictionary
		/// instance.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-core";
			metadata["__importTypesReact"] = "String:igniteui-react-core";
			metadata["__importTypesAngular"] = "String:igniteui-angular-core";
			metadata["__skipSuffix"] = "Boolean";
		}
		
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
			// Base entries go in first, so any key assigned again below overwrites the base value;
			// the indexer does not throw on a duplicate key.
			FormatSpecifierDescriptionMetadata.FillMetadata(metadata);
			metadata["Locale"] = "String";
			metadata["CompactDisplay"] = "String";
			metadata["Currency"] = "String";
			metadata["CurrencyDisplay"] = "String";
			metadata["CurrencySign"] = "String";
			metadata["CurrencyCode"] = "String";
			metadata["LocaleMatcher"] = "String";
			metadata["Notation"] = "String";
			metadata["NumberingSystem"] = "String";
			metadata["SignDisplay"] = "String";
			metadata["Style"] = "String";
			metadata["Unit"] = "String";
			metadata["UnitDisplay"] = "String";
			metadata["UseGrouping"] = "Boolean";
			metadata["MinimumIntegerDigits"] = "Number:int";
			metadata["MinimumFractionDigits"] = "Number:int";
			metadata["MaximumFractionDigits"] = "Number:int";
			metadata["MinimumSignificantDigits"] = "Number:int";
			metadata["MaximumSignificantDigits"] = "Number:int";
			RegisterOtherMetadata(metadata);
		}

		public static void Register(TypeDescriptionContext context)
		{
			FormatSpecifierDescriptionMetadata.Register(context);
			
			// Must come before context.Register, because _metadata stays null until EnsureMetadata
			// has run once.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("NumberFormatSpecifier", () =>
            {
                return new NumberFormatSpecifierDescription();
            });
			context.Register("NumberFormatSpecifier", _metadata);
		}
	}
}
