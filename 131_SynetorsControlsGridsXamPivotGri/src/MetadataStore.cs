/*
 * Declares a design-time metadata provider for the pivot grid that implements
 * IProvideAttributeTable, and a set of constant strings giving the design assembly's name, product
 * and description.
 */
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Features;
using System.Windows.Controls;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Grids;
using Synetors.Controls.Charts;
using Synetors.Windows.Ribbon;
using Synetors.Themes;
using Synetors.Themes.ThemeResources;
using Synetors.Controls.Grids.Design;
using Ig.Windows.Design.Resources;
using Synetors.Controls.Grids.Design.TypeEditors;
using System.Windows;


namespace Synetors.Controls.Grids.XamPivotGridDesign
{
    internal partial class MetadataStore : IProvideAttributeTable
    {
        public MetadataStore()
        {

        }
    }
}

internal class AssemblyRef
{
	/// <summary>
	/// Being private, this suffix is used only by AssemblyName below.
	/// </summary>
	private  const string DesignAssemblyNameSuffix = ".Design.VS2012";
	/// <summary>
	/// Both operands are constants, so the name is joined at compile time and always ends with the
	/// design suffix.
	/// </summary>
	internal  const string AssemblyName = "LordeDex.Controls.Grids.XamPivotGrid.v15.1" + DesignAssemblyNameSuffix;
	internal  const string AssemblyProduct = "Synetors Ultimate";
	internal  const string AssemblyDescriptionBase = "PivotGrid Component for WPF - Design Assembly";
	internal  const string ProductTitleSuffix = "";
}
