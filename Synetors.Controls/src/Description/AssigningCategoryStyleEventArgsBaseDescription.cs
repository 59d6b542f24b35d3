using System;
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Represents a description of the AssigningCategoryStyleEventArgsBase class.
    /// </summary>
    /// <seealso cref="AssigningCategoryStyleEventArgsBase"/>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public abstract class AssigningCategoryStyleEventArgsBaseDescription : AssigningSeriesStyleEventArgsBaseDescription
    {
        /// <inheritdoc/>
        public override string Type
        {
            get
            {
                return "AssigningCategoryStyleEventArgsBase";
            }
        }
    }

    /// <summary>
    /// Provides type description metadata for <see cref="AssigningCategoryStyleEventArgsBase"/> class instance. 
    /// </summary>
    public class AssigningCategoryStyleEventArgsBaseDescriptionMetadata
    {
        /// <summary>
        /// Static cache filled once and shared by every context that registers this type.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Returning early here prevents a second MarkSeen on a context that already holds this
            // dictionary.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Adds nothing beyond the series-style base, so this set mirrors its parent's entries.
            AssigningSeriesStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// Initializes the <see cref="TypeDescriptionContext"/> for <see cref="AssigningCategoryStyleEventArgsBase"/> class including all of its nested objects.
        /// </summary>
        /// <param name="context">The type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Parent registration runs first so the context holds the inherited metadata before
            // this base name is added.
            AssigningSeriesStyleEventArgsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // No description constructor is registered because the description class is abstract
            // and cannot be created.
            context.Register("AssigningCategoryStyleEventArgsBase", _metadata);
        }
    }
}
