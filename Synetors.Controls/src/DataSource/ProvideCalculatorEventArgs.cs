/*
 * Carries a calculator back from a handler. SummaryDescription.GetCalculator raises
 * ProvideCalculator with a fresh instance for the Custom operand, then reads Calculator.
 */
namespace Synetors.Controls.DataSource
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.WidgetAttribute(SkipClient = System.Runtime.CompilerServices.LanguageType.All, SupportedLanguages = System.Runtime.CompilerServices.LanguageType.WPF)]
    [System.Runtime.CompilerServices.WpfIgnoreWidgetAttribute]
    public class ProvideCalculatorEventArgs
    {
        /// <summary>
        /// The calculator that should be used.
        /// </summary>
        [System.Runtime.CompilerServices.JsonAPISuppressWidgetMember(IntendedTargetWidget = System.Runtime.CompilerServices.WidgetType.Wpf)]
        public SummaryCalculator Calculator
        {
            // Stays null unless a handler sets it, and GetCalculator then throws
            // ArgumentNullException.
            get;
            set;
        }
    }
}
