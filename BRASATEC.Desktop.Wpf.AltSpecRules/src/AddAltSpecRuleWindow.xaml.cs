/*
 * Code-behind for the dialog window that RegisterMVVMHandlers pairs with NewAltSpecRuleViewModel;
 * it only loads its XAML.
 */
using BRASATEC.Desktop.Wpf.Application;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace BRASATEC.Desktop.Wpf.AltSpecRules;

[ExcludeFromCodeCoverage]
internal partial class AddAltSpecRuleWindow : Window
{
    public AddAltSpecRuleWindow()
    {
        InitializeComponent();
    }
}
