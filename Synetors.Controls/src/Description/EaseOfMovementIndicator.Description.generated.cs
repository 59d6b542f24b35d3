/*
 * Describes an EaseOfMovementIndicator for a TypeDescriptionContext. It adds no properties of its
 * own, so its metadata map is a copy of the StrategyBasedIndicator entries. Register runs the base
 * registration, fills the static map once, registers a factory for new descriptions, and registers
 * the map under the name Type returns.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class EaseOfMovementIndicatorDescriptionMetadata {
        /// <summary>
        /// This is a separate dictionary from the base one, filled with the base entries on first
        /// use and shared by every later context.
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
            // This is the only fill step, because the description declares no properties of its
            // own.
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        }
        
        public static void Register(TypeDescriptionContext context) {
            // The base registration runs first on every call, before the HasMetadata check in
            // EnsureMetadata.
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("EaseOfMovementIndicator", () => { return new EaseOfMovementIndicatorDescription(); });
            context.Register("EaseOfMovementIndicator", _metadata);
        }
    }

    [ DontHideAttribute ]
    [ DontObfuscateAttribute ]
    public class EaseOfMovementIndicatorDescription :
        StrategyBasedIndicatorDescription {
        
        
        public override string Type { get { return "EaseOfMovementIndicator"; } }
        
        public EaseOfMovementIndicatorDescription() {
        }
        
        
    }
    
    [ SwiftExposedToObjCAttribute ]
    [ DontObfuscateAttribute ]
    public class EaseOfMovementIndicatorDescriptionModule {
        
        public static void Register(TypeDescriptionContext context) {
            EaseOfMovementIndicatorDescriptionMetadata.Register(context);
        }
    }
}
