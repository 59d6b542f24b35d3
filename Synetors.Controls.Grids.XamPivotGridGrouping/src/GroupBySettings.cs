using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A settings object for the GroupBy Area in a XamPivotGrid.
    /// </summary>
    public class GroupBySettings : PivotSettingsBase
    {
        #region ExpansionIndicatorStyle

        /// <summary>
        /// Identifies the <see cref="ExpansionIndicatorStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ExpansionIndicatorStyleProperty = DependencyProperty.Register(
             "ExpansionIndicatorStyle",
             typeof(Style),
             typeof(GroupBySettings),
             new PropertyMetadata(null, ExpansionIndicatorStyleChanged));

        /// <summary>
        /// Gets or sets the style for the Expansion Indicator in the GroupBy area.
        /// </summary>
        /// <value>A <see cref="System.Windows.Style"/> object, which defines the visual appearance of the Expansion Indicator in the GroupBy area. The default value is null.</value>
        public Style ExpansionIndicatorStyle
        {
            // GroupBySettings is the base for the row and column group-by settings. Every style
            // change below repaints the scroll panel when a grid is attached, then raises
            // PropertyChanged so bindings update.
            get { return (Style)GetValue(ExpansionIndicatorStyleProperty); }
            set { SetValue(ExpansionIndicatorStyleProperty, value); }
        }

        private static void ExpansionIndicatorStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var settings = ((GroupBySettings)obj);

            // Settings can exist before they are attached to a grid. In that case only the change
            // notification is raised.
            if (settings.Grid != null)
                settings.Grid.InvalidateScrollPanel();

            settings.OnPropertyChanged("ExpansionIndicatorStyle");
        }

        #endregion //ExpansionIndicatorStyle

        #region GroupByControlStyle

        /// <summary>
        /// Identifies the <see cref="GroupByControlStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupByControlStyleProperty = DependencyProperty.Register(
             "GroupByControlStyle",
             typeof(Style),
             typeof(GroupBySettings),
             new PropertyMetadata(null, GroupByControlStyleChanged));

        /// <summary>
        /// Gets or sets the style for the <see cref="XamGroupByControl"/> in the GroupBy area.
        /// </summary>
        /// <value>A <see cref="System.Windows.Style"/> object, which defines the visual appearance of 
        /// the <see cref="XamGroupByControl"/> in the GroupBy area. The default value is null.</value>
        public Style GroupByControlStyle
        {
            get { return (Style)GetValue(GroupByControlStyleProperty); }
            set { SetValue(GroupByControlStyleProperty, value); }
        }

        private static void GroupByControlStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var settings = ((GroupBySettings)obj);

            // Same repaint and notification rule as ExpansionIndicatorStyle.
            if (settings.Grid != null)
                settings.Grid.InvalidateScrollPanel();

            settings.OnPropertyChanged("GroupByControlStyle");
        }

        #endregion //GroupByControlStyle        
        
        #region HeaderPresenterStyle

        /// <summary>
        /// Identifies the <see cref="HeaderPresenterStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderPresenterStyleProperty = DependencyProperty.Register(
             "HeaderPresenterStyle",
             typeof(Style),
             typeof(GroupBySettings),
             new PropertyMetadata(null, HeaderPresenterStyleChanged));

        /// <summary>
        /// Gets or sets the style for the <see cref="XamGroupByControl.HeaderPresenter"/> in the GroupBy area.
        /// </summary>
        /// <value>A <see cref="System.Windows.Style"/> object, which defines the visual appearance of 
        /// the <see cref="XamGroupByControl.HeaderPresenter"/> in the GroupBy area. The default value is null.</value>
        public Style HeaderPresenterStyle
        {
            get { return (Style)GetValue(HeaderPresenterStyleProperty); }
            set { SetValue(HeaderPresenterStyleProperty, value); }
        }

        private static void HeaderPresenterStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var settings = ((GroupBySettings)obj);

            // Same repaint and notification rule as ExpansionIndicatorStyle.
            if (settings.Grid != null)
                settings.Grid.InvalidateScrollPanel();

            settings.OnPropertyChanged("HeaderPresenterStyle");
        }

        #endregion //HeaderPresenterStyle        
        
        #region Indent

        /// <summary>
        /// Identifies the <see cref="Indent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IndentProperty = DependencyProperty.Register(
             "Indent",
             typeof(double),
             typeof(GroupBySettings),
             new PropertyMetadata(20.0, IndentChanged));

        /// <summary>
        /// Gets or sets the indent amount for each additional level of grouping in the GroupBy area. 
        /// </summary>
        /// <value>
        /// A <see cref="double"/> value representing the indent amount. The default value is 20.0.
        /// </value>
        public double Indent
        {
            get { return (double)GetValue(IndentProperty); }
            set { SetValue(IndentProperty, value); }
        }

        private static void IndentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var settings = ((GroupBySettings)obj);

            // A new indent changes the layout width, so the panel is invalidated just as it is for
            // style changes.
            if (settings.Grid != null)
                settings.Grid.InvalidateScrollPanel();

            settings.OnPropertyChanged("Indent");
        }

        #endregion //Indent        
    }
}
