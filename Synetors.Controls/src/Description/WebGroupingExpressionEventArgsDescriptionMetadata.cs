/*
 * Registers metadata for the grouping-expression event arguments. A shared dictionary is built
 * lazily, the grouping-expression type it refers to is registered once per context, and a factory
 * plus the dictionary are registered under WebGroupingExpressionEventArgs.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class WebGroupingExpressionEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The seen mark is set before WebGroupingExpressionDescriptionMetadata.Register runs.
        /// Repeat calls on a context that reports the mark skip that step.
        /// </summary>
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            WebGroupingExpressionDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Detail is declared as an array whose middle part names the element description type.
        /// That is why EnsureMetadata registers the grouping-expression metadata.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:GroupingExpressionEventArgs";
            metadata["__packageNameWC"] = @"String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["Detail"] = @"Array:WebGroupingExpressionDescription:GroupingExpression";
        }

        /// <summary>
        /// EnsureMetadata must run first, because _metadata stays null until it does.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebGroupingExpressionEventArgs", () =>
            {
                return new WebGroupingExpressionEventArgsDescription();
            });
            context.Register("WebGroupingExpressionEventArgs", _metadata);
        }


    }
}
