namespace BRASATEC.Windows.Simulation.Conjoint {
  /// <summary>
  /// Interaction logic for CustomCurrencyOptionWindow.xaml
  /// </summary>
  internal partial class CustomCurrencyOptionWindow : Application.ModalWindowBase
  {
    public CustomCurrencyOptionWindow()
    {
      InitializeComponent();
    }
  }
}
