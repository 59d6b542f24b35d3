using System;
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Represents a description of the AssigningCategoryMarkerStyleEventArgs class.
    /// </summary>
    /// <seealso cref="AssigningCategoryMarkerStyleEventArgs"/>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class AssigningCategoryMarkerStyleEventArgsDescription : AssigningCategoryStyleEventArgsBaseDescription
    {
        /// <inheritdoc/>
        public override string Type
        {
            get
            {
                return "AssigningCategoryMarkerStyleEventArgs";
            }
        }

        /// <summary>
              /// Initializes a new instance of the <see cref="AssigningCategoryMarkerStyleEventArgsDescription"/> class.
              /// </summary>
        public AssigningCategoryMarkerStyleEventArgsDescription()
        { }
    }

    /// <summary>
    /// Provides type description metadata for <see cref="AssigningCategoryMarkerStyleEventArgs"/> class instance. 
    /// </summary>
    public class AssigningCategoryMarkerStyleEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Built once per process on first use and then shared by every context; entries are never
        /// removed after filling.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Lazy fill means the dictionary contents depend only on FillMetadata, never on the
            // context passed in.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that has already seen this dictionary is left untouched, so repeated
            // registration does not mark it twice.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The marker-style arguments add no properties of their own, so this entry set equals
            // the inherited base set.
            AssigningCategoryStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// Initializes the <see cref="TypeDescriptionContext"/> for <see cref="AssigningCategoryMarkerStyleEventArgs"/> class including all of its nested objects.
        /// </summary>
        /// <param name="context">The type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The base type is registered first so its metadata and any base entries exist in the
            // context before this derived type is added.
            AssigningCategoryStyleEventArgsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The factory is keyed by the same string that Type returns, so a lookup by type name
            // yields a fresh description of this class.
            context.RegisterDescriptionConstructor("AssigningCategoryMarkerStyleEventArgs", () => { return new AssigningCategoryMarkerStyleEventArgsDescription(); });
            context.Register("AssigningCategoryMarkerStyleEventArgs", _metadata);
        }
    }
}
