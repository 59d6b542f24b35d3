/*
 * Lets XAML attach a FieldAdornerSettings object to a data presenter. When the attached value
 * changes, the callback detaches the previous settings and then attaches the new ones to the
 * presenter that holds the property.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;

    using Synetors.Windows.DataPresenter;

    /// <summary>Implements attached properties for the XamDataPresenter control.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class XamDataPresenterExtensions
    {
        /// <summary>Identifies the FieldAdornerSettings attached property.</summary>
        public static readonly DependencyProperty FieldAdornerSettingsProperty = 
            DependencyProperty.RegisterAttached(
                "FieldAdornerSettings",
                typeof(FieldAdornerSettings),
                typeof(XamDataPresenterExtensions),
                new UIPropertyMetadata(null, OnFieldAdornerSettingsChanged));

        /// <param name="target">Must be a <see cref="XamDataPresenter"/></param>
        /// <returns></returns>
        public static FieldAdornerSettings GetFieldAdornerSettings(DependencyObject target)
        {
            // Returns null when the property was never set, because the metadata registers null as
            // the default.
            return (FieldAdornerSettings)target.GetValue(FieldAdornerSettingsProperty);
        }

        /// <param name="target">Must be a <see cref="XamDataPresenter"/></param>
        public static void SetFieldAdornerSettings(DependencyObject target, FieldAdornerSettings value)
        {
            target.SetValue(FieldAdornerSettingsProperty, value);
        }

        private static void OnFieldAdornerSettingsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The direct cast means the property may only change on a DataPresenterBase; on any
            // other target the cast throws InvalidCastException.
            OnFieldAdornerSettingsChanged((DataPresenterBase)o, (FieldAdornerSettings)e.OldValue, (FieldAdornerSettings)e.NewValue);
        }

        private static void OnFieldAdornerSettingsChanged(DataPresenterBase presenter, FieldAdornerSettings oldvalue, FieldAdornerSettings newvalue)
        {
            // Detaching first stops the old settings from staying wired to the presenter. The null
            // checks cover both the first assignment and clearing the property.
            if (oldvalue != null)
            {
                oldvalue.Detach();
            }

            if (newvalue != null)
            {
                newvalue.Attach(presenter);
            }
        }
    }
}
