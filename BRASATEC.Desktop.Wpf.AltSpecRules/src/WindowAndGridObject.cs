/*
 * Command parameter for adding a rule: either an owner window, or the grid whose hosting handle
 * owns the dialog.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace BRASATEC.Desktop.Wpf.AltSpecRules;

[ExcludeFromCodeCoverage]
internal class WindowAndGridObject
{
    public Window Window { get; set; }
    public AltSpecRulesGrid Grid { get; set; }
}
