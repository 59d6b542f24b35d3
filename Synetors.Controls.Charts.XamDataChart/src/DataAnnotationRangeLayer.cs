using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Abstract class that handles the base for creation of the DataAnnotationSliceLayer 
    /// and DataAnnotationStripLayer. Should not be used directly as no instance of it
    /// will be displayed.
    /// </summary>
    public abstract class DataAnnotationRangeLayer : DataAnnotationShapeLayer
    {
        #region Constants

        internal const string StartLabelTextColorPropertyName = "StartLabelTextColor";
        internal const string StartLabelBackgroundPropertyName = "StartLabelBackground";
        internal const string StartLabelBorderColorPropertyName = "StartLabelBorderColor";
        internal const string EndLabelTextColorPropertyName = "EndLabelTextColor";
        internal const string EndLabelBackgroundPropertyName = "EndLabelBackground";
        internal const string EndLabelBorderColorPropertyName = "EndLabelBorderColor";
        internal const string CenterLabelTextColorPropertyName = "CenterLabelTextColor";
        internal const string CenterLabelBackgroundPropertyName = "CenterLabelBackground";
        internal const string CenterLabelBorderColorPropertyName = "CenterLabelBorderColor";

        #endregion Constants

        #region Dependency Properties

        /// <summary>
        /// Identifies the StartLabelTextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty StartLabelTextColorProperty = DependencyProperty.Register(
            StartLabelTextColorPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(StartLabelTextColorPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(StartLabelTextColorPropertyName, e.OldValue, e.NewValue);
            })
        );

        /// <summary>
        /// Identifies the StartLabelBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty StartLabelBackgroundProperty = DependencyProperty.Register(
            StartLabelBackgroundPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(StartLabelBackgroundPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(StartLabelBackgroundPropertyName, e.OldValue, e.NewValue);
            })
        );

        /// <summary>
        /// Identifies the StartLabelBorderColor dependency property.
        /// </summary>
        public static readonly DependencyProperty StartLabelBorderColorProperty = DependencyProperty.Register(
            StartLabelBorderColorPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(StartLabelBorderColorPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(StartLabelBorderColorPropertyName, e.OldValue, e.NewValue);
            })
        );

        /// <summary>
        /// Identifies the EndLabelTextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty EndLabelTextColorProperty = DependencyProperty.Register(
            EndLabelTextColorPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(EndLabelTextColorPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(EndLabelTextColorPropertyName, e.OldValue, e.NewValue);
            })
        );

        /// <summary>
        /// Identifies the EndLabelBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty EndLabelBackgroundProperty = DependencyProperty.Register(
            EndLabelBackgroundPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(EndLabelBackgroundPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(EndLabelBackgroundPropertyName, e.OldValue, e.NewValue);
            })
        );

        /// <summary>
        /// Identifies the EndLabelBorderColor dependency property.
        /// </summary>
        public static readonly DependencyProperty EndLabelBorderColorProperty = DependencyProperty.Register(
            EndLabelBorderColorPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(EndLabelBorderColorPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(EndLabelBorderColorPropertyName, e.OldValue, e.NewValue);
            })
        );

        /// <summary>
        /// Identifies the CenterLabelTextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty CenterLabelTextColorProperty = DependencyProperty.Register(
            CenterLabelTextColorPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(CenterLabelTextColorPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(CenterLabelTextColorPropertyName, e.OldValue, e.NewValue);
            })
        );


        /// <summary>
        /// Identifies the CenterLabelBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty CenterLabelBackgroundProperty = DependencyProperty.Register(
            CenterLabelBackgroundPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(CenterLabelBackgroundPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(CenterLabelBackgroundPropertyName, e.OldValue, e.NewValue);
            })
        );

        /// <summary>
        /// Identifies the CenterLabelBorderColor dependency property.
        /// </summary>
        public static readonly DependencyProperty CenterLabelBorderColorProperty = DependencyProperty.Register(
            CenterLabelBorderColorPropertyName,
            typeof(Brush),
            typeof(DataAnnotationRangeLayer),
            new PropertyMetadata(null, (sender, e) =>
            {
#if silverlight
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(CenterLabelBorderColorPropertyName + "Silverlight", e.OldValue, e.NewValue);
#endif
                (sender as DataAnnotationRangeLayer).RaisePropertyChanged(CenterLabelBorderColorPropertyName, e.OldValue, e.NewValue);
            })
        );

        #endregion Dependency Properties

        #region Properties

        /// <summary>
        /// Gets or sets a brush object that provides the color of a custom start label.
        /// </summary>
        public Brush StartLabelTextColor
        {
            get
            {
                return (Brush)this.GetValue(StartLabelTextColorProperty);
            }
            set
            {
                this.SetValue(StartLabelTextColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a brush that will provide you with the ability to color the background of a custom start label.
        /// </summary>
        public Brush StartLabelBackground
        {
            get
            {
                return (Brush)this.GetValue(StartLabelBackgroundProperty);
            }
            set
            {
                this.SetValue(StartLabelBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a brush that allows you to color the border of a custom start label.
        /// </summary>
        public Brush StartLabelBorderColor
        {
            get
            {
                return (Brush)this.GetValue(StartLabelBorderColorProperty);
            }
            set
            {
                this.SetValue(StartLabelBorderColorProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets a brush object that provides the color of a custom end label.
        /// </summary>
        public Brush EndLabelTextColor
        {
            get
            {
                return (Brush)this.GetValue(EndLabelTextColorProperty);
            }
            set
            {
                this.SetValue(EndLabelTextColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a brush that will provide you with the ability to color the background of a custom end label.
        /// </summary>
        public Brush EndLabelBackground
        {
            get
            {
                return (Brush)this.GetValue(EndLabelBackgroundProperty);
            }
            set
            {
                this.SetValue(EndLabelBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a brush that allows you to color the border of a custom end label.
        /// </summary>
        public Brush EndLabelBorderColor
        {
            get
            {
                return (Brush)this.GetValue(EndLabelBorderColorProperty);
            }
            set
            {
                this.SetValue(EndLabelBorderColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a brush object that provides the color of a custom center label.
        /// </summary>
        public Brush CenterLabelTextColor
        {
            get
            {
                return (Brush)this.GetValue(CenterLabelTextColorProperty);
            }
            set
            {
                this.SetValue(CenterLabelTextColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a brush that will provide you with the ability to color the background of a custom center label.
        /// </summary>
        public Brush CenterLabelBackground
        {
            get
            {
                return (Brush)this.GetValue(CenterLabelBackgroundProperty);
            }
            set
            {
                this.SetValue(CenterLabelBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a brush that allows you to color the border of a custom center label.
        /// </summary>
        public Brush CenterLabelBorderColor
        {
            get
            {
                return (Brush)this.GetValue(CenterLabelBorderColorProperty);
            }
            set
            {
                this.SetValue(CenterLabelBorderColorProperty, value);
            }
        }
        #endregion Properties


        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case StartLabelTextColorPropertyName:
                case StartLabelBackgroundPropertyName:
                case StartLabelBorderColorPropertyName:
                case EndLabelTextColorPropertyName:
                case EndLabelBackgroundPropertyName:
                case EndLabelBorderColorPropertyName:
                case CenterLabelTextColorPropertyName:
                case CenterLabelBackgroundPropertyName:
                case CenterLabelBorderColorPropertyName:
                    DirtyAnnotation();
                    break;
            }
        }



        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DataAnnotationRangeLayer class.
        /// </summary>
        protected DataAnnotationRangeLayer()
            : base()
        {
        }

        #endregion Constructor
    }
}
