using System;
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Represents a description of the AssigningCategoryStyleEventArgs class.
    /// </summary>
    /// <seealso cref="AssigningCategoryStyleEventArgs"/>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class AssigningCategoryStyleEventArgsDescription : AssigningSeriesShapeStyleEventArgsBaseDescription
    {
        /// <inheritdoc/>
        public override string Type
        {
            get
            {
                return "AssigningCategoryStyleEventArgs";
            }
        }

        /// <summary>
              /// Initializes a new instance of the <see cref="AssigningCategoryStyleEventArgsDescription"/> class.
              /// </summary>
        public AssigningCategoryStyleEventArgsDescription()
        { }
    }

    /// <summary>
    /// Provides type description metadata for <see cref="AssigningCategoryStyleEventArgs"/> class instance. 
    /// </summary>
    public class AssigningCategoryStyleEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Shared across all contexts and filled at most once; later calls reuse the same
        /// dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Skips marking when this context already holds the dictionary, keeping registration
            // idempotent per context.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // No properties are added beyond the series-shape base, so the entries are exactly the
            // inherited ones.
            AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// Initializes the <see cref="TypeDescriptionContext"/> for <see cref="AssigningCategoryStyleEventArgs"/> class including all of its nested objects.
        /// </summary>
        /// <param name="context">The type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The parent chain is registered before this type so inherited metadata is present
            // when this name is added.
            AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The name string must match the Type override for a factory lookup to create this
            // description.
            context.RegisterDescriptionConstructor("AssigningCategoryStyleEventArgs", () => { return new AssigningCategoryStyleEventArgsDescription(); });
            context.Register("AssigningCategoryStyleEventArgs", _metadata);
        }
    }
}
