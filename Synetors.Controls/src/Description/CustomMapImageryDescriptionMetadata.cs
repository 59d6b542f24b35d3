/*
 * Builds the custom map imagery table by layering its own entries onto the geographic map imagery
 * entries, and registers it with a context. Register first registers the base type, then runs
 * EnsureMetadata. EnsureMetadata fills the static table once and, when the context does not
 * already report it, registers the GetTileImageUriArgs description that the "@args" entry names.
 * The constructor and the table are then registered under CustomMapImagery.
 */
using Synetors.Shared.Serialization;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.ComponentModel;

namespace Synetors.Controls.Description
{
    public class CustomMapImageryDescriptionMetadata
    {
        #region Methods
        private static Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

                                    Synetors.Controls.Description.GetTileImageUriArgsDescriptionMetadata.Register(context);
                    }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Copies the base type's entries in first, so the two entries written after it extend
            // the base set and would overwrite any base key with the same name.
            Synetors.Controls.Description.GeographicMapImageryDescriptionMetadata.FillMetadata(metadata);
            metadata[@"GetTileImageUriRef"] = @"EventRef:GetTileImageUriEventHandler:getTileImageUri";
            metadata[@"GetTileImageUriRef@args"] = @"GetTileImageUriArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.GeographicMapImageryDescriptionMetadata.Register(context);
        
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(@"CustomMapImagery", () =>
            {
                return new Synetors.Controls.Description.CustomMapImageryDescription();
            });

            context.Register(@"CustomMapImagery", _metadata);
        }
        #endregion
    }
}
