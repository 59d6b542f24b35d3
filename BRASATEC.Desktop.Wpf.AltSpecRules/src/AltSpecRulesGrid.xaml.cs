/*
 * User control whose XAML layout is loaded in the constructor; its IntroContent dependency
 * property, which is also the XAML content property, lets a host put any element inside the
 * control's markup.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace BRASATEC.Desktop.Wpf.AltSpecRules;

[ContentProperty("IntroContent")]
[ExcludeFromCodeCoverage]
public partial class AltSpecRulesGrid : UserControl
{
    /// <summary>
    /// The default value is null.
    /// </summary>
    public static readonly DependencyProperty IntroContentProperty =
        DependencyProperty.Register("IntroContent", typeof(FrameworkElement), typeof(AltSpecRulesGrid), new UIPropertyMetadata(null));
    public AltSpecRulesGrid()
    {
        InitializeComponent();
    }

    public FrameworkElement IntroContent
    {
        get { return (FrameworkElement)GetValue(IntroContentProperty); }
        set { SetValue(IntroContentProperty, value); }
    }
}
