namespace BRASATEC.Windows.Simulation.Conjoint {
  /// <summary>
  /// Interaction logic for CustomCurrencyOptionWindow.xaml
  /// </summary>
  internal partial class CustomCurrencyOptionWindow : Desktop.Wpf.Application.ModalWindowBase
  {
    public CustomCurrencyOptionWindow()
    {
      InitializeComponent();
    }
  }
}
