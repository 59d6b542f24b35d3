/*
 * Keeps a ribbon gallery of rounding choices from 0 to 10 in step with a two-way bindable integer
 * Precision property. A value arriving through the property selects the matching gallery item. A
 * user pick writes Precision and pushes it to the binding source. The _isSetFromViewModel flag
 * blocks that echo while the callback selects the item. Icon and ToolTipText go straight to the
 * inner menu tool and screen tip.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    /// <summary>
    /// Interaction logic for PrecisionRibbonMenuTool.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class PrecisionRibbonMenuTool
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(ImageSource), typeof(PrecisionRibbonMenuTool), new FrameworkPropertyMetadata
            {
                DefaultValue = null,
                PropertyChangedCallback = IconChanged,
            });

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        private static void IconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PrecisionRibbonMenuTool menuTool)
            {
                menuTool._menuTool.SmallImage = (ImageSource)e.NewValue;
                menuTool._menuTool.LargeImage = (ImageSource)e.NewValue;
            }
        }

        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register(nameof(ToolTipText), typeof(string), typeof(PrecisionRibbonMenuTool), new FrameworkPropertyMetadata
            {
                PropertyChangedCallback = ToolTipTextChanged,
            });

        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        private static void ToolTipTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PrecisionRibbonMenuTool menuTool)
            {
                menuTool._screenTip.Content = (string)e.NewValue;
            }
        }

        /// <summary>
        /// The default of 1 does not run PrecisionChanged, so the gallery starts with nothing
        /// selected until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register(nameof(Precision), typeof(int), typeof(PrecisionRibbonMenuTool), new FrameworkPropertyMetadata
            {
                BindsTwoWayByDefault = true,
                DefaultValue = 1,
                PropertyChangedCallback = PrecisionChanged
            });

        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }

        private static void PrecisionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PrecisionRibbonMenuTool menuTool)
            {
                try
                {
                    // Avoid re-setting Precision
                    menuTool._isSetFromViewModel = true;

                    var precision = (int)e.NewValue;
                    // Only the gallery lookup is clamped to the 0 to 10 items. A bound value of 15
                    // selects item 10 and -3 selects item 0, while Precision itself keeps 15 or
                    // -3.
                    precision = Math.Max(0, Math.Min(10, precision));

                    // Strict. It should exist.
                    menuTool._galleryTool.SelectedItem =
                        menuTool._galleryTool.Items.Single(x => precision == (int)x.Tag);
                }
                finally
                {
                    // Reset in finally so the flag never outlives the callback, which would make
                    // GalleryTool_ItemSelected ignore every later pick.
                    menuTool._isSetFromViewModel = false;
                }
            }
        }

        private bool _isSetFromViewModel;

        public PrecisionRibbonMenuTool()
        {
            InitializeComponent();

            // Add rounding options
            for (var i = 0; i <= 10; i++)
            {
                // Tag holds the boxed int, for example 3 for Key "3" and Text "   3   ".
                // PrecisionChanged compares it and GalleryTool_ItemSelected casts it back.
                _galleryTool.Items.Add(new Synetors.Windows.Ribbon.GalleryItem()
                {
                    Key = $"{i}",
                    Text = $"   {i}   ",
                    Tag = i
                });
            }

            _screenTip.Content = "Select the number of significant digits to use in the report.";
        }

        private void GalleryTool_ItemSelected(object sender, Synetors.Windows.Ribbon.Events.GalleryItemEventArgs e)
        {
            // Ignored while PrecisionChanged is selecting the item, so that selection is not
            // written back to Precision.
            if (!_isSetFromViewModel)
            {
                Precision = (int)_galleryTool.SelectedItem.Tag;
                // Null when Precision is not bound. Otherwise UpdateSource sends the new value to
                // the source at once.
                var expression = BindingOperations.GetBindingExpression(this, PrecisionProperty);
                expression?.UpdateSource();
            }
        }
    }
}
