/*
 * Adds an abstract layer, GridColumnOptionsSectionBaseDescription, between the options base and
 * the section types. It declares no properties and only reports its own Type name. Its metadata
 * class copies the base entries into a separate dictionary and registers it as
 * "GridColumnOptionsSectionBase" after registering the base.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [DontHide]
    [DontObfuscate]
    public abstract class GridColumnOptionsSectionBaseDescription : GridColumnOptionsBaseDescription
    {
        public override string Type { get { return "GridColumnOptionsSectionBase"; } }


        public GridColumnOptionsSectionBaseDescription()
        {
        }
    }

    public class GridColumnOptionsSectionBaseDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Unlike the base version, registers no dependent type after MarkSeen. The DataGridColumn
        /// registration happens in the base Register call that Register makes first.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnOptionsSectionBaseDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);

        }
        /// <summary>
        /// Adds nothing of its own, so this dictionary holds the same 24 entries as the base but is
        /// a different instance.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GridColumnOptionsBaseDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context)
        {
            // Runs first so that "GridColumnOptionsBase" and its DataGridColumn dependency are
            // registered before this name.
            GridColumnOptionsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("GridColumnOptionsSectionBase", _metadata);
        }
    }
}
