/*
 * Registers the MultiColumnComboBox description, first registering the input-group, data-grid core
 * and four column-type modules it builds on.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1998 // Asynchronous method lacks await operators.
    #pragma warning disable 1591 // Missing XML comment.

    [SwiftExposedToObjCAttribute][DontObfuscateAttribute]
    public class MultiColumnComboBoxDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            InputGroupDescriptionModule.Register(context);
            DataGridCoreDescriptionModule.Register(context);
            NumericColumnDescriptionModule.Register(context);
            DateTimeColumnDescriptionModule.Register(context);
            ImageColumnDescriptionModule.Register(context);
            TextColumnDescriptionModule.Register(context);
            // Runs last, after all the modules it relies on have registered in this context.
            MultiColumnComboBoxDescriptionMetadata.Register(context);
        }
    }
}
