/*
 * Describes a FastStochasticOscillatorIndicator for a TypeDescriptionContext, with one integer
 * Period on top of the StrategyBasedIndicator properties. Register runs the base registration
 * first. It then fills a static map once, registers a factory for new descriptions, and registers
 * the map under the name Type returns. The module class passes its Register call straight through
 * to the metadata class.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class FastStochasticOscillatorIndicatorDescriptionMetadata {
        /// <summary>
        /// Filled on first use with the base entries plus Period, then reused for every context.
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
            // This is added after the base entries; the indexer overwrites, so a base key with the
            // same name would take this type string.
            metadata[ "Period" ] = "Number:int";
        }
        
        public static void Register(TypeDescriptionContext context) {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            // This must precede context.Register, since _metadata is null until it is filled here.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FastStochasticOscillatorIndicator", () => { return new FastStochasticOscillatorIndicatorDescription(); });
            context.Register("FastStochasticOscillatorIndicator", _metadata);
        }
    }

    [ DontHideAttribute ]
    [ DontObfuscateAttribute ]
    public class FastStochasticOscillatorIndicatorDescription :
        StrategyBasedIndicatorDescription {
        
        
        public override string Type { get { return "FastStochasticOscillatorIndicator"; } }
        
        public FastStochasticOscillatorIndicatorDescription() {
        }
        
        
        private int _period;
        [ ClientName("period") ]
        public int Period {
            get {
                return _period;
            }
            set {
                _period = value;
                // The key passed to MarkDirty is the same one used in the metadata map.
                MarkDirty("Period");
            }
        }
    }
    
    [ SwiftExposedToObjCAttribute ]
    [ DontObfuscateAttribute ]
    public class FastStochasticOscillatorIndicatorDescriptionModule {
        
        public static void Register(TypeDescriptionContext context) {
            FastStochasticOscillatorIndicatorDescriptionMetadata.Register(context);
        }
    }
}
