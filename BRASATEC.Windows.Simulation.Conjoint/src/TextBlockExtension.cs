/*
 * Adds two attached properties for TextBlock content. Setting RemoveEmptyRuns to true through its
 * setter hooks Loaded once and strips whitespace-only Run inlines. FormattedText swaps the
 * TextBlock's inlines for a single bound Inline each time the value changes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// http://stackoverflow.com/questions/6178578/e-textbox-text-run-and-cannot-be-empty-when-data-binding
    /// </summary>
	internal static class TextBlockExtension
	{
        public static readonly DependencyProperty RemoveEmptyRunsProperty =
            DependencyProperty.RegisterAttached(
            "RemoveEmptyRuns",
            typeof(bool),
            typeof(TextBlockExtension),
            new PropertyMetadata(true));

        public static readonly DependencyProperty FormattedTextProperty =
                DependencyProperty.RegisterAttached("FormattedText", typeof(Inline), typeof(TextBlockExtension),
                                                    new PropertyMetadata(null, OnFormattedTextChanged));

        public static bool GetRemoveEmptyRuns(DependencyObject obj)
        {
            return (bool)obj.GetValue(RemoveEmptyRunsProperty);
        }

        public static void SetRemoveEmptyRuns(DependencyObject obj, bool value)
        {
            obj.SetValue(RemoveEmptyRunsProperty, value);

            // The Loaded handler is hooked only here, so the default of true by itself removes
            // nothing.
            if (value)
            {
                var textBlock = obj as TextBlock;

                if (textBlock != null)
                {
                    textBlock.Loaded += TextBlock_Loaded;
                }
            }
        }

        static void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var textblock = sender as TextBlock;

            // Unhooked first so that the cleanup runs on the first load only.
            textblock.Loaded -= TextBlock_Loaded;

            // ToList takes a snapshot before removal, since changing Inlines while enumerating it
            // would fail; runs holding only spaces are removed too.
            textblock.Inlines.Where(r => r is Run && string.IsNullOrWhiteSpace(((Run)r).Text))
                        .ToList()
                        .ForEach(s => textblock.Inlines.Remove(s));
        }

		public static Inline GetFormattedText(DependencyObject obj)
		{
			return (Inline)obj.GetValue(FormattedTextProperty);
		}

		public static void SetFormattedText(DependencyObject obj, Inline value)
		{
			obj.SetValue(FormattedTextProperty, value);
		}

		private static void OnFormattedTextChanged(DependencyObject o,
													DependencyPropertyChangedEventArgs e)
		{
			var textBlock = o as TextBlock;
			// On elements other than a TextBlock the value is stored but never shown.
			if (textBlock == null) return;

			// A null value clears all inlines. Any other value replaces the current inlines, so
			// only the latest value is shown.
			var inline = (Inline)e.NewValue;

			if (inline == null)
			{
				textBlock.Inlines.Clear();
			}
			else
			{
				textBlock.Inlines.Clear();
				textBlock.Inlines.Add(inline);
			}
		}
	}
}
