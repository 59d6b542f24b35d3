/*
 * Keeps a ribbon gallery of confidence-interval choices in step with a two-way bindable
 * ConfidenceInterval property. The constructor fills the gallery with one item per enumeration
 * value and stores that value in the item's Tag. A value arriving through the property selects the
 * matching gallery item. A user pick in the gallery writes the property and pushes it to the
 * binding source. The _isSetFromViewModel flag is set only while the property callback runs, and
 * it stops the gallery's selection event from writing the value straight back. Icon and
 * ToolTipText are passed on to the inner menu tool and screen tip.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    /// <summary>
    /// Interaction logic for ConfidenceIntervalRibbonMenuTool.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ConfidenceIntervalRibbonMenuTool
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(ImageSource), typeof(ConfidenceIntervalRibbonMenuTool), new FrameworkPropertyMetadata
            {
                DefaultValue = null,
                PropertyChangedCallback = IconChanged,
            });

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Both the small and the large image get the same source, so one Icon covers either ribbon
        /// size.
        /// </summary>
        private static void IconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ConfidenceIntervalRibbonMenuTool menuTool)
            {
                menuTool._menuTool.SmallImage = (ImageSource)e.NewValue;
                menuTool._menuTool.LargeImage = (ImageSource)e.NewValue;
            }
        }

        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register(nameof(ToolTipText), typeof(string), typeof(ConfidenceIntervalRibbonMenuTool), new FrameworkPropertyMetadata
            {
                PropertyChangedCallback = ToolTipTextChanged,
            });

        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        /// <summary>
        /// Replaces the screen-tip text set in the constructor. The getter returns null until a
        /// value is assigned, even though the tip already shows text.
        /// </summary>
        private static void ToolTipTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ConfidenceIntervalRibbonMenuTool menuTool)
            {
                menuTool._screenTip.Content = (string)e.NewValue;
            }
        }

        /// <summary>
        /// The NinetyFive default does not run ConfidenceIntervalChanged, so no gallery item is
        /// selected until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty ConfidenceIntervalProperty =
            DependencyProperty.Register(nameof(ConfidenceInterval), typeof(ConfidenceIntervalPercentage), typeof(ConfidenceIntervalRibbonMenuTool), new FrameworkPropertyMetadata
            {
                BindsTwoWayByDefault = true,
                DefaultValue = ConfidenceIntervalPercentage.NinetyFive,
                PropertyChangedCallback = ConfidenceIntervalChanged
            });

        public ConfidenceIntervalPercentage ConfidenceInterval
        {
            get { return (ConfidenceIntervalPercentage)GetValue(ConfidenceIntervalProperty); }
            set { SetValue(ConfidenceIntervalProperty, value); }
        }

        private static void ConfidenceIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ConfidenceIntervalRibbonMenuTool menuTool)
            {
                try
                {
                    // Avoid re-setting ConfidenceInterval
                    menuTool._isSetFromViewModel = true;

                    // Single throws if no item, or more than one item, carries this value as its
                    // Tag, so each enumeration value must appear exactly once in the gallery.
                    var confidenceInterval = (ConfidenceIntervalPercentage)e.NewValue;

                    // Strict. It should exist.
                    menuTool._galleryTool.SelectedItem =
                        menuTool._galleryTool.Items.Single(x => confidenceInterval == (ConfidenceIntervalPercentage)x.Tag);
                }
                finally
                {
                    // Cleared in finally so a failed lookup cannot leave the flag set, which would
                    // make GalleryTool_ItemSelected ignore every later pick.
                    menuTool._isSetFromViewModel = false;
                }
            }
        }

        private bool _isSetFromViewModel;

        public ConfidenceIntervalRibbonMenuTool()
        {
            InitializeComponent();

            // Each item's Tag holds the enumeration value itself, which ConfidenceIntervalChanged
            // compares and GalleryTool_ItemSelected casts back. Key is the value's description,
            // and Text pads it with three spaces on each side.
            foreach (ConfidenceIntervalPercentage confidenceInterval in EnumerationExtensions.GetValues<ConfidenceIntervalPercentage>())
            {
                var key = EnumerationExtensions.ToDescription<ConfidenceIntervalPercentage>(confidenceInterval);
                _galleryTool.Items.Add(new Synetors.Windows.Ribbon.GalleryItem()
                {
                    Key = key,
                    Text = "   " + key + "   ",
                    Tag = confidenceInterval
                });
            }

            _screenTip.Content = "Select the confidence interval to use in simulation reports.";
        }

        private void GalleryTool_ItemSelected(object sender, Synetors.Windows.Ribbon.Events.GalleryItemEventArgs e)
        {
            // Skipped while ConfidenceIntervalChanged is selecting the item, so a programmatic
            // selection is not written back as if the user chose it.
            if (!_isSetFromViewModel)
            {
                ConfidenceInterval = (ConfidenceIntervalPercentage)_galleryTool.SelectedItem.Tag;
                // The expression is null when the property is not bound, and then the value stays
                // local. Otherwise UpdateSource sends it to the source at once.
                var expression = BindingOperations.GetBindingExpression(this, ConfidenceIntervalProperty);
                expression?.UpdateSource();
            }
        }
    }
}
