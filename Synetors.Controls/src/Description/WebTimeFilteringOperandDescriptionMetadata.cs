/*
 * Registers metadata and a factory for the time filtering operand, whose table starts as a copy of
 * the base date-time operand entries. On every call, Register registers the base type first. It
 * then builds and marks this table and registers it under "WebTimeFilteringOperand".
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(SkipSuffix=true, MarshalByValueAlias="FilteringExpressionNode")]
    /// </summary>
    public class WebTimeFilteringOperandDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata) == true)
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first so the assignments below win. Any key the base also sets
            // ends up with this class's value, because the indexer overwrites it.
            WebBaseDateTimeFilteringOperandDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"]="String:TimeFilteringOperand";
            metadata["__packageNameWC"]="String:grids";
            metadata["__skipModuleRegisterWebComponents"]="Boolean";
            metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"]="Boolean";
        }
        /// <summary>
        /// Registers type, constructor and metadata for WebTimeFilteringOperandDescription with context.
        /// </summary>
        /// <param name="context">The context used to register type information.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The base registration sits in Register, outside the HasMetadata guard, so it runs
            // each time this Register is called. EnsureMetadata in this class registers nothing
            // else.
            WebBaseDateTimeFilteringOperandDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebTimeFilteringOperand", delegate()
            {
                return new WebTimeFilteringOperandDescription();
            }
            );
            
            context.Register("WebTimeFilteringOperand", _metadata);
        }
    }
}
