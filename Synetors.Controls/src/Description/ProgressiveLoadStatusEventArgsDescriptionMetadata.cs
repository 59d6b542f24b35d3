namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Describes runtime meta-information about a '<see cref="ProgressiveLoadStatusEventArgsDescription"/>'.
    /// </summary>
    public class ProgressiveLoadStatusEventArgsDescriptionMetadata{
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        /// <summary>
        /// Built once per process, then marked seen for each context so that repeated Register
        /// calls do not mark it again.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["CurrentStatus"] = "Number:int";

            
        }

        /// <summary>
        /// Un-obfuscated, pre-parsed [and cached] view of description metadata 'meta-information' 
        /// used during runtime to determine property, constructor, type information
        /// about 'ProgressiveLoadStatusEventArgs'.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ProgressiveLoadStatusEventArgs", () => {return new ProgressiveLoadStatusEventArgsDescription();});
            context.Register("ProgressiveLoadStatusEventArgs", _metadata);
        }
    }
}
