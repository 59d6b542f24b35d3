/*
 * Builds the summary description's metadata table and registers it with a factory under
 * DashboardTileSummaryDescription. Unlike the other metadata classes here, its EnsureMetadata also
 * registers the ProvideCalculatorEventArgs metadata, which is the argument type named by the
 * ProvideCalculatorRef@args entry.
 */
namespace Synetors.Controls.Description
{
    public class DashboardTileSummaryDescriptionDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // This call sits after the early return, so it runs only when HasMetadata was false.
            // When the context already knows this table, the event-args registration is skipped as
            // well.
            ProvideCalculatorEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__marshalByValue"] = "Boolean";
            metadata["Field"] = "String";
            metadata["Operand"] = "ExportedType:string:DataSourceSummaryOperand";
            metadata["Operand@names"] = "Min;Max;Sum;Average;Count;Custom";
            metadata["Alias"] = "String";
            metadata["CalculatorDisplayName"] = "String";
            // The EventRef entry names ProvideCalculatorEventHandler and provideCalculator,
            // separated by colons. The @args entry below names the argument type.
            metadata["ProvideCalculatorRef"] = "EventRef:ProvideCalculatorEventHandler:provideCalculator";
            metadata["ProvideCalculatorRef@args"] = "ProvideCalculatorEventArgs";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DashboardTileSummaryDescription", (() => {
                        return new DashboardTileSummaryDescriptionDescription();
                    }
                    )
                );
            context.Register("DashboardTileSummaryDescription", _metadata);
        }
        static DashboardTileSummaryDescriptionDescriptionMetadata()
        {
        }
    }
}
