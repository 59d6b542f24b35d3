/*
 * Registers a description type keyed "CalculatedColumn" that has no properties of its own. Its
 * metadata class passes the context a parameterless factory for CalculatedColumnDescription and an
 * empty metadata dictionary, both under that key.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public class CalculatedColumnDescription : Description
    {
        /// <summary>
        /// Returns the same key string that Register uses for the factory and the metadata, so the
        /// three strings must be changed together.
        /// </summary>
        public virtual string Type {
            get {
                return "CalculatedColumn";
            }
        }
        public CalculatedColumnDescription() {}
    }

    public class CalculatedColumnDescriptionMetadata {      private static Dictionary<string, string> _metadata;    
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>(); 
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }        
        /// <summary>
        /// Adds no entries, so the dictionary passed to context.Register is empty, though never
        /// null.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
        }        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CalculatedColumn", () => { return new CalculatedColumnDescription(); });
            context.Register("CalculatedColumn", _metadata);
        }
    }
} // namespace Synetors.Controls.Description
    
#pragma warning restore 1591
