/*
 * Describes a DetrendedPriceOscillatorIndicator for a TypeDescriptionContext. The metadata class
 * builds a map from property names to type strings. The description class holds the Period value,
 * and the module class gives callers one Register entry point. Register first runs the
 * StrategyBasedIndicator base registration. It then fills the shared map, registers a factory for
 * new descriptions, and registers the map under the same name that Type returns.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class DetrendedPriceOscillatorIndicatorDescriptionMetadata {
        /// <summary>
        /// Built on first use and then reused for every context passed to Register; it holds the
        /// base entries plus Period.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            // This runs after the base fill, and the indexer overwrites, so a key already set by
            // the base would take this type string instead.
            metadata[ "Period" ] = "Number:int";
        }
        
        public static void Register(TypeDescriptionContext context) {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            // This must come before context.Register, because _metadata stays null until
            // EnsureMetadata fills it.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DetrendedPriceOscillatorIndicator", () => { return new DetrendedPriceOscillatorIndicatorDescription(); });
            context.Register("DetrendedPriceOscillatorIndicator", _metadata);
        }
    }

    [ DontHideAttribute ]
    [ DontObfuscateAttribute ]
    public class DetrendedPriceOscillatorIndicatorDescription :
        StrategyBasedIndicatorDescription {
        
        
        public override string Type { get { return "DetrendedPriceOscillatorIndicator"; } }
        
        public DetrendedPriceOscillatorIndicatorDescription() {
        }
        
        
        private int _period;
        [ ClientName("period") ]
        public int Period {
            get {
                return _period;
            }
            set {
                // MarkDirty runs on every assignment, even when the new value equals the old one.
                _period = value;
                MarkDirty("Period");
            }
        }
    }
    
    [ SwiftExposedToObjCAttribute ]
    [ DontObfuscateAttribute ]
    public class DetrendedPriceOscillatorIndicatorDescriptionModule {
        
        public static void Register(TypeDescriptionContext context) {
            DetrendedPriceOscillatorIndicatorDescriptionMetadata.Register(context);
        }
    }
}
