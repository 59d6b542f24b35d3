/*
 * Adds an abstract conditional-style layer that declares no properties and only reports the name
 * "GridCompoundConditionalStyle". Its metadata dictionary is a separate copy of every
 * GridConditionalStyle entry. Register registers the parent type first and then this name, without
 * a description constructor, as the class is abstract.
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
    public abstract class GridCompoundConditionalStyleDescription : GridConditionalStyleDescription
    {
        public override string Type { get { return "GridCompoundConditionalStyle"; } }


        public GridCompoundConditionalStyleDescription()
        {
        }
    }

    public class GridCompoundConditionalStyleDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridCompoundConditionalStyleDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Delegates entirely, so the key set is exactly the parent's.
            GridConditionalStyleDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context)
        {
            // Runs before EnsureMetadata so that "GridConditionalStyle" is in the context before
            // this derived name is registered.
            GridConditionalStyleDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("GridCompoundConditionalStyle", _metadata);
        }
    }
}
