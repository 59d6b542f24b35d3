/*
 * Declares the partial designer metadata class implementing IProvideAttributeTable, the
 * design-time interface for supplying an attribute table; its constructor does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using Inf = Synetors.Controls;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;


namespace Synetors.Controls.Grids.XamPivotGridDesign
{
    internal partial class MetadataStore : IProvideAttributeTable
    {

        /// <summary>
        /// Being public and parameterless, this constructor allows instantiation without arguments,
        /// for example through Activator.CreateInstance.
        /// </summary>
        public MetadataStore()
        {
        }

    }
}
