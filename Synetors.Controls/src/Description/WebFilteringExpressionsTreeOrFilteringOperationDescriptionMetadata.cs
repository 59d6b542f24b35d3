/*
 * Registers this union variant as a root type with no base metadata. It holds a lazily built
 * static dictionary with a single entry and a constructor, both registered under
 * WebFilteringExpressionsTreeOrFilteringOperation.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFilteringExpressionsTreeOrFilteringOperationDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFilteringExpressionsTreeOrFilteringOperationDescriptionMetadata.FillMetadata(_metadata);
            }

            // When the context already has this dictionary, MarkSeen is skipped; the caller still
            // goes on to register.
            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// Uses Add, so filling a dictionary that already holds __qualifiedNameTS throws
        /// ArgumentException. EnsureMetadata only ever fills the dictionary it has just created.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata.Add("__qualifiedNameTS", "String:FilteringExpressionsTreeOrFilteringOperation");
        }

        public static void Register(TypeDescriptionContext context)
        {

            // Runs first so _metadata is built and never null when it is passed to
            // context.Register below.
            WebFilteringExpressionsTreeOrFilteringOperationDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringExpressionsTreeOrFilteringOperation", () => new WebFilteringExpressionsTreeOrFilteringOperationDescription());

            context.Register("WebFilteringExpressionsTreeOrFilteringOperation", _metadata);

        }
        

    }





}
