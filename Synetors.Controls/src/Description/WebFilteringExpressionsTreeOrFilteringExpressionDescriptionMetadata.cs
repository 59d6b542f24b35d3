/*
 * Builds and registers the metadata for the filtering-expression description, layered on top of
 * its base union's metadata. Register registers the base type first. It then lazily builds one
 * static dictionary shared by every context, and registers a constructor and that dictionary under
 * a single key.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Builds the shared dictionary on the first call only; later calls reuse it. A context
        /// that already reports this dictionary returns early; otherwise the dictionary is marked
        /// seen there.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// Base entries go in first. The indexer then replaces the base __qualifiedNameTS value,
        /// where Add would throw on the duplicate key.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            WebExpressionTreeOrFilteringExpressionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:FilteringExpressionsTreeOrFilteringExpression";
        }

        /// <summary>
        /// The base registration runs before this type's. The constructor and metadata below are
        /// registered on every call, even when EnsureMetadata returned early.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebExpressionTreeOrFilteringExpressionDescriptionMetadata.Register(context);

            WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringExpressionsTreeOrFilteringExpression", () => new WebFilteringExpressionsTreeOrFilteringExpressionDescription());

            context.Register("WebFilteringExpressionsTreeOrFilteringExpression", _metadata);

        }
        

    }





}
