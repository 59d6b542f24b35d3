using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	using System.Windows;
	using System.Windows.Markup;
	using System.Windows.Resources;
	using System.Windows.Controls;
	using Synetors;
	

	/// <summary>
	/// Draws data annotations that specify either a range of values or labels.
	/// </summary>
	public partial class DataAnnotationStripLayer : DataAnnotationRangeLayer
	{
        /// <summary>
        /// Each member path has a matching property-name constant; PropertyUpdatedOverride switches
        /// on these strings, so renaming one without the other silently stops the column from being
        /// re-registered.
        /// </summary>
        internal const string StartValueMemberPathPropertyName = "StartValueMemberPath";

        /// <summary>
        /// Identifies the <see cref="StartValueMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartValueMemberPathProperty = DependencyProperty.Register(StartValueMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)sender).RaisePropertyChanged(StartValueMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the start value for each data item.
        /// </summary>
        [XamTwoWayProperty]
        [WidgetDefaultString("null")]
        public string StartValueMemberPath
        {
            get
            {
                return (string)this.GetValue(StartValueMemberPathProperty);
            }
            set
            {
                this.SetValue(StartValueMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Column fields stay null until an items source that is an IFastItemsSource is set;
        /// readers must tolerate null.
        /// </summary>
        private Synetors.IFastItemColumn<double> _StartValueColumn = null;
        /// <summary>
        /// Shares its name string with a case in PropertyUpdatedOverride that marks the annotation
        /// dirty when the column changes.
        /// </summary>
        internal const string StartValueColumnPropertyName = "StartValueColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<double> StartValueColumn
        {
            get
            {
                return this._StartValueColumn;
            }
            set
            {
                // The reference comparison suppresses the change notification when the same column
                // is assigned again, so reassigning an identical column does not dirty the
                // annotation.
                if (this._StartValueColumn != value)
                {
                    Synetors.IFastItemColumn<double> StartValueColumnOldValue = this._StartValueColumn;
                    this._StartValueColumn = value;
                    // Raised after the field is updated, so handlers reading StartValueColumn
                    // already see the new column.
                    this.RaisePropertyChanged(StartValueColumnPropertyName, StartValueColumnOldValue, this._StartValueColumn);
                }
            }
        }
        internal const string StartLabelMemberPathPropertyName = "StartLabelMemberPath";

        /// <summary>
        /// Identifies the <see cref="StartLabelMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartLabelMemberPathProperty = DependencyProperty.Register(StartLabelMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(StartLabelMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the start labels for each data item.
        /// </summary>
        [XamTwoWayProperty]
        [WidgetDefaultString("null")]
        public string StartLabelMemberPath
        {
            get
            {
                return (string)this.GetValue(StartLabelMemberPathProperty);
            }
            set
            {
                this.SetValue(StartLabelMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Label columns are typed as object rather than double because labels are read as
        /// arbitrary values, not plotted numbers.
        /// </summary>
        private Synetors.IFastItemColumn<object> _StartLabelColumn = null;
        internal const string StartLabelColumnPropertyName = "StartLabelColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<object> StartLabelColumn
        {
            get
            {
                return this._StartLabelColumn;
            }
            set
            {
                // Only a different instance raises a notification; setting null twice in a row
                // raises nothing the second time.
                if (this._StartLabelColumn != value)
                {
                    Synetors.IFastItemColumn<object> StartLabelColumnOldValue = this._StartLabelColumn;
                    this._StartLabelColumn = value;
                    this.RaisePropertyChanged(StartLabelColumnPropertyName, StartLabelColumnOldValue, this._StartLabelColumn);
                }
            }
        }
        /// <summary>
        /// Start and end labels default to Auto, while the centre label defaults to DataLabel.
        /// </summary>
        internal const string StartLabelDisplayModePropertyName = "StartLabelDisplayMode";

        /// <summary>
        /// Identifies the <see cref="StartLabelDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartLabelDisplayModeProperty = DependencyProperty.Register(StartLabelDisplayModePropertyName,
			typeof(DataAnnotationDisplayMode), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(StartLabelDisplayModePropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the display mode of the start labels for each data item.
        /// </summary>
        [WidgetDefaultString("auto"), SuppressWidgetMemberCopy]
        public DataAnnotationDisplayMode StartLabelDisplayMode
        {
            get
            {
                return (DataAnnotationDisplayMode)this.GetValue(StartLabelDisplayModeProperty);
            }
            set
            {
                this.SetValue(StartLabelDisplayModeProperty, value);
            }
        }
        internal const string EndValueMemberPathPropertyName = "EndValueMemberPath";

        /// <summary>
        /// Identifies the <see cref="EndValueMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndValueMemberPathProperty = DependencyProperty.Register(EndValueMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(EndValueMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the end value for each data item.
        /// </summary>
        [XamTwoWayProperty]
        [WidgetDefaultString("null")]
        public string EndValueMemberPath
        {
            get
            {
                return (string)this.GetValue(EndValueMemberPathProperty);
            }
            set
            {
                this.SetValue(EndValueMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Paired with the start value column; when either one yields NaN, the other value is used
        /// for both edges of the band.
        /// </summary>
        private Synetors.IFastItemColumn<double> _EndValueColumn = null;
        internal const string EndValueColumnPropertyName = "EndValueColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<double> EndValueColumn
        {
            get
            {
                return this._EndValueColumn;
            }
            set
            {
                // Assigning null here, as OnItemsSourceChanged does, still raises a change when a
                // column was set, which dirties the annotation.
                if (this._EndValueColumn != value)
                {
                    Synetors.IFastItemColumn<double> EndValueColumnOldValue = this._EndValueColumn;
                    this._EndValueColumn = value;
                    this.RaisePropertyChanged(EndValueColumnPropertyName, EndValueColumnOldValue, this._EndValueColumn);
                }
            }
        }
        internal const string EndLabelMemberPathPropertyName = "EndLabelMemberPath";

        /// <summary>
        /// Identifies the <see cref="EndLabelMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndLabelMemberPathProperty = DependencyProperty.Register(EndLabelMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(EndLabelMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the end labels for each data item.
        /// </summary>
        [XamTwoWayProperty]
        [WidgetDefaultString("null")]
        public string EndLabelMemberPath
        {
            get
            {
                return (string)this.GetValue(EndLabelMemberPathProperty);
            }
            set
            {
                this.SetValue(EndLabelMemberPathProperty, value);
            }
        }

        /// <summary>
        /// A null end label is also forced when only the start value is valid, so the label column
        /// alone does not decide whether an end label shows.
        /// </summary>
        private Synetors.IFastItemColumn<object> _EndLabelColumn = null;
        internal const string EndLabelColumnPropertyName = "EndLabelColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<object> EndLabelColumn
        {
            get
            {
                return this._EndLabelColumn;
            }
            set
            {
                if (this._EndLabelColumn != value)
                {
                    Synetors.IFastItemColumn<object> EndLabelColumnOldValue = this._EndLabelColumn;
                    this._EndLabelColumn = value;
                    this.RaisePropertyChanged(EndLabelColumnPropertyName, EndLabelColumnOldValue, this._EndLabelColumn);
                }
            }
        }
        internal const string EndLabelDisplayModePropertyName = "EndLabelDisplayMode";

        /// <summary>
        /// Identifies the <see cref="EndLabelDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndLabelDisplayModeProperty = DependencyProperty.Register(EndLabelDisplayModePropertyName,
			typeof(DataAnnotationDisplayMode), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(EndLabelDisplayModePropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the display mode of the end labels for each data item.
        /// </summary>
        [WidgetDefaultString("auto"), SuppressWidgetMemberCopy]
        public DataAnnotationDisplayMode EndLabelDisplayMode
        {
            get
            {
                return (DataAnnotationDisplayMode)this.GetValue(EndLabelDisplayModeProperty);
            }
            set
            {
                this.SetValue(EndLabelDisplayModeProperty, value);
            }
        }
        internal const string CenterLabelMemberPathPropertyName = "CenterLabelMemberPath";

        /// <summary>
        /// Identifies the <see cref="CenterLabelMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CenterLabelMemberPathProperty = DependencyProperty.Register(CenterLabelMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(CenterLabelMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the center labels for each data item.
        /// </summary>
        [XamTwoWayProperty]
        [WidgetDefaultString("null")]
        public string CenterLabelMemberPath
        {
            get
            {
                return (string)this.GetValue(CenterLabelMemberPathProperty);
            }
            set
            {
                this.SetValue(CenterLabelMemberPathProperty, value);
            }
        }

        /// <summary>
        /// The same centre label column is read for both the X and Y label slots of each item.
        /// </summary>
        private Synetors.IFastItemColumn<object> _CenterLabelColumn = null;
        internal const string CenterLabelColumnPropertyName = "CenterLabelColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<object> CenterLabelColumn
        {
            get
            {
                return this._CenterLabelColumn;
            }
            set
            {
                if (this._CenterLabelColumn != value)
                {
                    Synetors.IFastItemColumn<object> CenterLabelColumnOldValue = this._CenterLabelColumn;
                    this._CenterLabelColumn = value;
                    this.RaisePropertyChanged(CenterLabelColumnPropertyName, CenterLabelColumnOldValue, this._CenterLabelColumn);
                }
            }
        }
        internal const string CenterLabelDisplayModePropertyName = "CenterLabelDisplayMode";

        /// <summary>
        /// Identifies the <see cref="CenterLabelDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CenterLabelDisplayModeProperty = DependencyProperty.Register(CenterLabelDisplayModePropertyName,
			typeof(DataAnnotationDisplayMode), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(DataAnnotationDisplayMode.DataLabel, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(CenterLabelDisplayModePropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the display mode of the center labels for each data item.
        /// </summary>
        [WidgetDefaultString("dataLabel"), SuppressWidgetMemberCopy]
        public DataAnnotationDisplayMode CenterLabelDisplayMode
        {
            get
            {
                return (DataAnnotationDisplayMode)this.GetValue(CenterLabelDisplayModeProperty);
            }
            set
            {
                this.SetValue(CenterLabelDisplayModeProperty, value);
            }
        }
        /// <summary>
        /// This path is re-registered whenever it changes, whether or not an items source is
        /// present.
        /// </summary>
        internal const string AnnotationBadgeEnabledMemberPathPropertyName = "AnnotationBadgeEnabledMemberPath";

        /// <summary>
        /// Identifies the <see cref="AnnotationBadgeEnabledMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationBadgeEnabledMemberPathProperty = DependencyProperty.Register(AnnotationBadgeEnabledMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(AnnotationBadgeEnabledMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the source of values which enables display of annotation label badges, sourced from the DataSource.
        /// </summary>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeEnabledMemberPath
        {
            get
            {
                return (string)this.GetValue(AnnotationBadgeEnabledMemberPathProperty);
            }
            set
            {
                this.SetValue(AnnotationBadgeEnabledMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Values from this column are cast directly to bool in GetBadgeEnabled; a null entry falls
        /// back to the layer-wide AnnotationBadgeEnabled setting.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeEnabledColumn = null;
        internal const string AnnotationBadgeEnabledColumnPropertyName = "AnnotationBadgeEnabledColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeEnabledColumn
        {
            get
            {
                return this._AnnotationBadgeEnabledColumn;
            }
            set
            {
                if (this._AnnotationBadgeEnabledColumn != value)
                {
                    Synetors.IFastItemColumn<object> AnnotationBadgeEnabledColumnOldValue = this._AnnotationBadgeEnabledColumn;
                    this._AnnotationBadgeEnabledColumn = value;
                    this.RaisePropertyChanged(AnnotationBadgeEnabledColumnPropertyName, AnnotationBadgeEnabledColumnOldValue, this._AnnotationBadgeEnabledColumn);
                }
            }
        }
        internal const string AnnotationBadgeBackgroundMemberPathPropertyName = "AnnotationBadgeBackgroundMemberPath";

        /// <summary>
        /// Identifies the <see cref="AnnotationBadgeBackgroundMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationBadgeBackgroundMemberPathProperty = DependencyProperty.Register(AnnotationBadgeBackgroundMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(AnnotationBadgeBackgroundMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the source of brushes which override fill of the badge for each data item, sourced from the DataSource.
        /// </summary>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeBackgroundMemberPath
        {
            get
            {
                return (string)this.GetValue(AnnotationBadgeBackgroundMemberPathProperty);
            }
            set
            {
                this.SetValue(AnnotationBadgeBackgroundMemberPathProperty, value);
            }
        }

        /// <summary>
        /// If this column yields no brush for an item, GetBadgeColor falls back to
        /// AnnotationBadgeBackground or its contrast against the annotation background.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeBackgroundColumn = null;
        internal const string AnnotationBadgeBackgroundColumnPropertyName = "AnnotationBadgeBackgroundColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeBackgroundColumn
        {
            get
            {
                return this._AnnotationBadgeBackgroundColumn;
            }
            set
            {
                if (this._AnnotationBadgeBackgroundColumn != value)
                {
                    Synetors.IFastItemColumn<object> AnnotationBadgeBackgroundColumnOldValue = this._AnnotationBadgeBackgroundColumn;
                    this._AnnotationBadgeBackgroundColumn = value;
                    this.RaisePropertyChanged(AnnotationBadgeBackgroundColumnPropertyName, AnnotationBadgeBackgroundColumnOldValue, this._AnnotationBadgeBackgroundColumn);
                }
            }
        }
        internal const string AnnotationBadgeOutlineMemberPathPropertyName = "AnnotationBadgeOutlineMemberPath";

        /// <summary>
        /// Identifies the <see cref="AnnotationBadgeOutlineMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationBadgeOutlineMemberPathProperty = DependencyProperty.Register(AnnotationBadgeOutlineMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(AnnotationBadgeOutlineMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the source of brushes which override outline of the badge for each data item, sourced from the DataSource.
        /// </summary>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeOutlineMemberPath
        {
            get
            {
                return (string)this.GetValue(AnnotationBadgeOutlineMemberPathProperty);
            }
            set
            {
                this.SetValue(AnnotationBadgeOutlineMemberPathProperty, value);
            }
        }

        /// <summary>
        /// If this column yields no brush for an item, the outline falls back to
        /// AnnotationBadgeOutline or its contrast against the annotation background.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeOutlineColumn = null;
        internal const string AnnotationBadgeOutlineColumnPropertyName = "AnnotationBadgeOutlineColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeOutlineColumn
        {
            get
            {
                return this._AnnotationBadgeOutlineColumn;
            }
            set
            {
                if (this._AnnotationBadgeOutlineColumn != value)
                {
                    Synetors.IFastItemColumn<object> AnnotationBadgeOutlineColumnOldValue = this._AnnotationBadgeOutlineColumn;
                    this._AnnotationBadgeOutlineColumn = value;
                    this.RaisePropertyChanged(AnnotationBadgeOutlineColumnPropertyName, AnnotationBadgeOutlineColumnOldValue, this._AnnotationBadgeOutlineColumn);
                }
            }
        }
        internal const string AnnotationBadgeImageMemberPathPropertyName = "AnnotationBadgeImageMemberPath";

        /// <summary>
        /// Identifies the <see cref="AnnotationBadgeImageMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AnnotationBadgeImageMemberPathProperty = DependencyProperty.Register(AnnotationBadgeImageMemberPathPropertyName,
			typeof(string), typeof(DataAnnotationStripLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					((DataAnnotationStripLayer)(object)sender).RaisePropertyChanged(AnnotationBadgeImageMemberPathPropertyName, e.OldValue, e.NewValue);
				}));

        /// <summary>
        /// Gets or sets the name of property to use as the source of image path which override image of the badge for each data item, sourced from the DataSource.
        /// </summary>
        [WidgetDefaultString("null")]
        public string AnnotationBadgeImageMemberPath
        {
            get
            {
                return (string)this.GetValue(AnnotationBadgeImageMemberPathProperty);
            }
            set
            {
                this.SetValue(AnnotationBadgeImageMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Read through GetLabelAt, so the image path is taken as a label string; null falls back
        /// to AnnotationBadgeImagePath.
        /// </summary>
        private Synetors.IFastItemColumn<object> _AnnotationBadgeImageColumn = null;
        internal const string AnnotationBadgeImageColumnPropertyName = "AnnotationBadgeImageColumn";

        /// <summary>
        /// Gets or sets the user provided fast item column.
        /// </summary>
        protected internal Synetors.IFastItemColumn<object> AnnotationBadgeImageColumn
        {
            get
            {
                return this._AnnotationBadgeImageColumn;
            }
            set
            {
                // As with the other columns, only a new instance triggers DirtyAnnotation.
                if (this._AnnotationBadgeImageColumn != value)
                {
                    Synetors.IFastItemColumn<object> AnnotationBadgeImageColumnOldValue = this._AnnotationBadgeImageColumn;
                    this._AnnotationBadgeImageColumn = value;
                    this.RaisePropertyChanged(AnnotationBadgeImageColumnPropertyName, AnnotationBadgeImageColumnOldValue, this._AnnotationBadgeImageColumn);
                }
            }
        }
    }
}
