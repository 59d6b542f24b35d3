/*
 * Part of the partial design-time metadata store that supplies an attribute table. It holds three
 * byte codes for toolbox-browsable behavior and a Type found by name among the exported types of
 * the design library's ToolboxBrowsableAttribute assembly. The constructor does nothing.
 */
using System;
using System.Linq;

using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using System.Windows;
using System.Reflection;
using Synetors.Documents.RichText;

namespace Synetors.Documents.RichTextDocumentDesign
{
    partial class MetadataStore : IProvideAttributeTable
    {
        #region Members

        #region Constants

        static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
        static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
        static byte _toolBoxBrowsableBehaviur_Disabled = 2;

        #endregion
        #region Fields



        /// <summary>
        /// FirstOrDefault leaves this null when no exported type has that name, so code that reads
        /// it must handle null.
        /// </summary>
        internal static Type ToolboxBrowsableBehaviorType = typeof(Microsoft.Windows.Design.ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");
        #endregion
        #endregion
        public MetadataStore()
        {

        }
    }
}
