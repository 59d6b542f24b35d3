using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Synetors;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a grouping of data annotations based on values which can be displayed in a Xam Data Chart.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Data annotation point layers are data annotation layers which track data from a series or axis that has values.
	/// </para>
	/// </remarks>
	/// <seealso cref="DataAnnotationRangeLayer"/>
	/// <seealso cref="XamDataChart.Annotations"/>
	public abstract class DataAnnotationPointLayer : DataAnnotationRangeLayer
	{
		internal const string StartValueXMemberPathPropertyName = "StartValueXMemberPath";
		private IFastItemColumn<double> _StartValueXColumn;
		internal const string StartValueXColumnPropertyName = "StartValueXColumn";

		/// <summary>
		/// Identifies the <see cref="StartValueXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="StartValueXMemberPath"/>
		public static readonly DependencyProperty StartValueXMemberPathProperty = DependencyProperty.Register(StartValueXMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(StartValueXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="StartValueXMemberPath"/> and <see cref="StartValueYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="StartValueXMemberPath"/> is used and <see cref="StartValueYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="StartValueYMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string StartValueXMemberPath
		{
			get
			{
				return (string)this.GetValue(StartValueXMemberPathProperty);
			}
			set
			{
				this.SetValue(StartValueXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the start value x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the start value.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<double> StartValueXColumn
		{
			get
			{
				return _StartValueXColumn;
			}
			set
			{
				if (_StartValueXColumn != value)
				{
					IFastItemColumn<double> StartValueXColumn_local = _StartValueXColumn;
					_StartValueXColumn = value;
					RaisePropertyChanged(StartValueXColumnPropertyName, StartValueXColumn_local, _StartValueXColumn);
				}
			}
		}
		internal const string StartValueYMemberPathPropertyName = "StartValueYMemberPath";
		private IFastItemColumn<double> _StartValueYColumn;
		internal const string StartValueYColumnPropertyName = "StartValueYColumn";

		/// <summary>
		/// Identifies the <see cref="StartValueYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="StartValueYMemberPath"/>
		public static readonly DependencyProperty StartValueYMemberPathProperty = DependencyProperty.Register(StartValueYMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(StartValueYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="StartValueXMemberPath"/> and <see cref="StartValueYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="StartValueXMemberPath"/> is used and <see cref="StartValueYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="StartValueXMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string StartValueYMemberPath
		{
			get
			{
				return (string)this.GetValue(StartValueYMemberPathProperty);
			}
			set
			{
				this.SetValue(StartValueYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the start value y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the start value.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<double> StartValueYColumn
		{
			get
			{
				return _StartValueYColumn;
			}
			set
			{
				if (_StartValueYColumn != value)
				{
					IFastItemColumn<double> StartValueYColumn_local = _StartValueYColumn;
					_StartValueYColumn = value;
					RaisePropertyChanged(StartValueYColumnPropertyName, StartValueYColumn_local, _StartValueYColumn);
				}
			}
		}
		internal const string StartLabelXMemberPathPropertyName = "StartLabelXMemberPath";
		private IFastItemColumn<object> _StartLabelXColumn;
		internal const string StartLabelXColumnPropertyName = "StartLabelXColumn";

		/// <summary>
		/// Identifies the <see cref="StartLabelXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="StartLabelXMemberPath"/>
		public static readonly DependencyProperty StartLabelXMemberPathProperty = DependencyProperty.Register(StartLabelXMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(StartLabelXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="StartLabelXMemberPath"/> and <see cref="StartLabelYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="StartLabelXMemberPath"/> is used and <see cref="StartLabelYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="StartLabelYMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string StartLabelXMemberPath
		{
			get
			{
				return (string)this.GetValue(StartLabelXMemberPathProperty);
			}
			set
			{
				this.SetValue(StartLabelXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the start label x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the start label.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> StartLabelXColumn
		{
			get
			{
				return _StartLabelXColumn;
			}
			set
			{
				if (_StartLabelXColumn != value)
				{
					IFastItemColumn<object> StartLabelXColumn_local = _StartLabelXColumn;
					_StartLabelXColumn = value;
					RaisePropertyChanged(StartLabelXColumnPropertyName, StartLabelXColumn_local, _StartLabelXColumn);
				}
			}
		}
		internal const string StartLabelYMemberPathPropertyName = "StartLabelYMemberPath";
		private IFastItemColumn<object> _StartLabelYColumn;
		internal const string StartLabelYColumnPropertyName = "StartLabelYColumn";

		/// <summary>
		/// Identifies the <see cref="StartLabelYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="StartLabelYMemberPath"/>
		public static readonly DependencyProperty StartLabelYMemberPathProperty = DependencyProperty.Register(StartLabelYMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(StartLabelYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="StartLabelXMemberPath"/> and <see cref="StartLabelYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="StartLabelXMemberPath"/> is used and <see cref="StartLabelYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="StartLabelXMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string StartLabelYMemberPath
		{
			get
			{
				return (string)this.GetValue(StartLabelYMemberPathProperty);
			}
			set
			{
				this.SetValue(StartLabelYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the start label y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the start label.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> StartLabelYColumn
		{
			get
			{
				return _StartLabelYColumn;
			}
			set
			{
				if (_StartLabelYColumn != value)
				{
					IFastItemColumn<object> StartLabelYColumn_local = _StartLabelYColumn;
					_StartLabelYColumn = value;
					RaisePropertyChanged(StartLabelYColumnPropertyName, StartLabelYColumn_local, _StartLabelYColumn);
				}
			}
		}
		internal const string StartLabelXDisplayModePropertyName = "StartLabelXDisplayMode";

		/// <summary>
		/// Identifies the <see cref="StartLabelXDisplayMode"/> dependency property.
		/// </summary>
		/// <seealso cref="StartLabelXDisplayMode"/>
		public static readonly DependencyProperty StartLabelXDisplayModeProperty = DependencyProperty.Register(StartLabelXDisplayModePropertyName, typeof(DataAnnotationDisplayMode), typeof(DataAnnotationPointLayer), new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(StartLabelXDisplayModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the mode for the start label.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls whether the axis uses the
		/// value data to automatically construct the start label
		/// at runtime. This is not used when the start label collection
		/// is specified.
		/// </para>
		/// <para>
		/// When the <see cref="Orientation"/> of the layer is set to Vertical,
		/// all layers that affect the <see cref="XamDataChart.XAxis"/>, and the end label value has not been set, the End labels will be hidden.
		/// When the <see cref="Orientation"/> of the layer is set to Horizontal,
		/// all layers that affect the <see cref="XamDataChart.YAxis"/>, and the label value has not been set, the labels will be hidden.
		/// </para>
		/// </remarks>
		/// <value>
		/// The default value is <see cref="DataAnnotationDisplayMode.Auto"/>.
		/// </value>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopyAttribute()]
		public DataAnnotationDisplayMode StartLabelXDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)this.GetValue(StartLabelXDisplayModeProperty);
			}
			set
			{
				this.SetValue(StartLabelXDisplayModeProperty, value);
			}
		}
		internal const string StartLabelYDisplayModePropertyName = "StartLabelYDisplayMode";

		/// <summary>
		/// Identifies the <see cref="StartLabelYDisplayMode"/> dependency property.
		/// </summary>
		/// <seealso cref="StartLabelYDisplayMode"/>
		public static readonly DependencyProperty StartLabelYDisplayModeProperty = DependencyProperty.Register(StartLabelYDisplayModePropertyName, typeof(DataAnnotationDisplayMode), typeof(DataAnnotationPointLayer), new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(StartLabelYDisplayModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the mode for the start label.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls whether the axis uses the
		/// value data to automatically construct the start label
		/// at runtime. This is not used when the start label collection
		/// is specified.
		/// </para>
		/// <para>
		/// When the <see cref="Orientation"/> of the layer is set to Vertical,
		/// all layers that affect the <see cref="XamDataChart.XAxis"/>, and the end label value has not been set, the End labels will be hidden.
		/// When the <see cref="Orientation"/> of the layer is set to Horizontal,
		/// all layers that affect the <see cref="XamDataChart.YAxis"/>, and the label value has not been set, the labels will be hidden.
		/// </para>
		/// </remarks>
		/// <value>
		/// The default value is <see cref="DataAnnotationDisplayMode.Auto"/>.
		/// </value>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopyAttribute()]
		public DataAnnotationDisplayMode StartLabelYDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)this.GetValue(StartLabelYDisplayModeProperty);
			}
			set
			{
				this.SetValue(StartLabelYDisplayModeProperty, value);
			}
		}
		internal const string EndValueXMemberPathPropertyName = "EndValueXMemberPath";
		private IFastItemColumn<double> _EndValueXColumn;
		internal const string EndValueXColumnPropertyName = "EndValueXColumn";

		/// <summary>
		/// Identifies the <see cref="EndValueXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="EndValueXMemberPath"/>
		public static readonly DependencyProperty EndValueXMemberPathProperty = DependencyProperty.Register(EndValueXMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(EndValueXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="EndValueXMemberPath"/> and <see cref="EndValueYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="EndValueXMemberPath"/> is used and <see cref="EndValueYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="EndValueYMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string EndValueXMemberPath
		{
			get
			{
				return (string)this.GetValue(EndValueXMemberPathProperty);
			}
			set
			{
				this.SetValue(EndValueXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the end value x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the end value.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<double> EndValueXColumn
		{
			get
			{
				return _EndValueXColumn;
			}
			set
			{
				if (_EndValueXColumn != value)
				{
					IFastItemColumn<double> EndValueXColumn_local = _EndValueXColumn;
					_EndValueXColumn = value;
					RaisePropertyChanged(EndValueXColumnPropertyName, EndValueXColumn_local, _EndValueXColumn);
				}
			}
		}
		internal const string EndValueYMemberPathPropertyName = "EndValueYMemberPath";
		private IFastItemColumn<double> _EndValueYColumn;
		internal const string EndValueYColumnPropertyName = "EndValueYColumn";

		/// <summary>
		/// Identifies the <see cref="EndValueYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="EndValueYMemberPath"/>
		public static readonly DependencyProperty EndValueYMemberPathProperty = DependencyProperty.Register(EndValueYMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(EndValueYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="EndValueXMemberPath"/> and <see cref="EndValueYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="EndValueXMemberPath"/> is used and <see cref="EndValueYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="EndValueXMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string EndValueYMemberPath
		{
			get
			{
				return (string)this.GetValue(EndValueYMemberPathProperty);
			}
			set
			{
				this.SetValue(EndValueYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the end value y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the end value.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<double> EndValueYColumn
		{
			get
			{
				return _EndValueYColumn;
			}
			set
			{
				if (_EndValueYColumn != value)
				{
					IFastItemColumn<double> EndValueYColumn_local = _EndValueYColumn;
					_EndValueYColumn = value;
					RaisePropertyChanged(EndValueYColumnPropertyName, EndValueYColumn_local, _EndValueYColumn);
				}
			}
		}
		internal const string EndLabelXMemberPathPropertyName = "EndLabelXMemberPath";
		private IFastItemColumn<object> _EndLabelXColumn;
		internal const string EndLabelXColumnPropertyName = "EndLabelXColumn";

		/// <summary>
		/// Identifies the <see cref="EndLabelXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="EndLabelXMemberPath"/>
		public static readonly DependencyProperty EndLabelXMemberPathProperty = DependencyProperty.Register(EndLabelXMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(EndLabelXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="EndLabelXMemberPath"/> and <see cref="EndLabelYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="EndLabelXMemberPath"/> is used and <see cref="EndLabelYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="EndLabelYMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string EndLabelXMemberPath
		{
			get
			{
				return (string)this.GetValue(EndLabelXMemberPathProperty);
			}
			set
			{
				this.SetValue(EndLabelXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the end label x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the end label.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> EndLabelXColumn
		{
			get
			{
				return _EndLabelXColumn;
			}
			set
			{
				if (_EndLabelXColumn != value)
				{
					IFastItemColumn<object> EndLabelXColumn_local = _EndLabelXColumn;
					_EndLabelXColumn = value;
					RaisePropertyChanged(EndLabelXColumnPropertyName, EndLabelXColumn_local, _EndLabelXColumn);
				}
			}
		}
		internal const string EndLabelYMemberPathPropertyName = "EndLabelYMemberPath";
		private IFastItemColumn<object> _EndLabelYColumn;
		internal const string EndLabelYColumnPropertyName = "EndLabelYColumn";

		/// <summary>
		/// Identifies the <see cref="EndLabelYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="EndLabelYMemberPath"/>
		public static readonly DependencyProperty EndLabelYMemberPathProperty = DependencyProperty.Register(EndLabelYMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(EndLabelYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="EndLabelXMemberPath"/> and <see cref="EndLabelYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="EndLabelXMemberPath"/> is used and <see cref="EndLabelYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="EndLabelXMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string EndLabelYMemberPath
		{
			get
			{
				return (string)this.GetValue(EndLabelYMemberPathProperty);
			}
			set
			{
				this.SetValue(EndLabelYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the end label y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the end label.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> EndLabelYColumn
		{
			get
			{
				return _EndLabelYColumn;
			}
			set
			{
				if (_EndLabelYColumn != value)
				{
					IFastItemColumn<object> EndLabelYColumn_local = _EndLabelYColumn;
					_EndLabelYColumn = value;
					RaisePropertyChanged(EndLabelYColumnPropertyName, EndLabelYColumn_local, _EndLabelYColumn);
				}
			}
		}
		internal const string EndLabelXDisplayModePropertyName = "EndLabelXDisplayMode";

		/// <summary>
		/// Identifies the <see cref="EndLabelXDisplayMode"/> dependency property.
		/// </summary>
		/// <seealso cref="EndLabelXDisplayMode"/>
		public static readonly DependencyProperty EndLabelXDisplayModeProperty = DependencyProperty.Register(EndLabelXDisplayModePropertyName, typeof(DataAnnotationDisplayMode), typeof(DataAnnotationPointLayer), new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(EndLabelXDisplayModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the mode for the end label.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls whether the axis uses the
		/// value data to automatically construct the end label
		/// at runtime. This is not used when the end label collection
		/// is specified.
		/// </para>
		/// <para>
		/// When the <see cref="Orientation"/> of the layer is set to Vertical,
		/// all layers that affect the <see cref="XamDataChart.XAxis"/>, and the end label value has not been set, the End labels will be hidden.
		/// When the <see cref="Orientation"/> of the layer is set to Horizontal,
		/// all layers that affect the <see cref="XamDataChart.YAxis"/>, and the label value has not been set, the labels will be hidden.
		/// </para>
		/// </remarks>
		/// <value>
		/// The default value is <see cref="DataAnnotationDisplayMode.Auto"/>.
		/// </value>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopyAttribute()]
		public DataAnnotationDisplayMode EndLabelXDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)this.GetValue(EndLabelXDisplayModeProperty);
			}
			set
			{
				this.SetValue(EndLabelXDisplayModeProperty, value);
			}
		}
		internal const string EndLabelYDisplayModePropertyName = "EndLabelYDisplayMode";

		/// <summary>
		/// Identifies the <see cref="EndLabelYDisplayMode"/> dependency property.
		/// </summary>
		/// <seealso cref="EndLabelYDisplayMode"/>
		public static readonly DependencyProperty EndLabelYDisplayModeProperty = DependencyProperty.Register(EndLabelYDisplayModePropertyName, typeof(DataAnnotationDisplayMode), typeof(DataAnnotationPointLayer), new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(EndLabelYDisplayModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the mode for the end label.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls whether the axis uses the
		/// value data to automatically construct the end label
		/// at runtime. This is not used when the end label collection
		/// is specified.
		/// </para>
		/// <para>
		/// When the <see cref="Orientation"/> of the layer is set to Vertical,
		/// all layers that affect the <see cref="XamDataChart.XAxis"/>, and the end label value has not been set, the End labels will be hidden.
		/// When the <see cref="Orientation"/> of the layer is set to Horizontal,
		/// all layers that affect the <see cref="XamDataChart.YAxis"/>, and the label value has not been set, the labels will be hidden.
		/// </para>
		/// </remarks>
		/// <value>
		/// The default value is <see cref="DataAnnotationDisplayMode.Auto"/>.
		/// </value>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopyAttribute()]
		public DataAnnotationDisplayMode EndLabelYDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)this.GetValue(EndLabelYDisplayModeProperty);
			}
			set
			{
				this.SetValue(EndLabelYDisplayModeProperty, value);
			}
		}
		internal const string CenterLabelXMemberPathPropertyName = "CenterLabelXMemberPath";
		private IFastItemColumn<object> _CenterLabelXColumn;
		internal const string CenterLabelXColumnPropertyName = "CenterLabelXColumn";

		/// <summary>
		/// Identifies the <see cref="CenterLabelXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="CenterLabelXMemberPath"/>
		public static readonly DependencyProperty CenterLabelXMemberPathProperty = DependencyProperty.Register(CenterLabelXMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(CenterLabelXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="CenterLabelXMemberPath"/> and <see cref="CenterLabelYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="CenterLabelXMemberPath"/> is used and <see cref="CenterLabelYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="CenterLabelYMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string CenterLabelXMemberPath
		{
			get
			{
				return (string)this.GetValue(CenterLabelXMemberPathProperty);
			}
			set
			{
				this.SetValue(CenterLabelXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the center label x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the center label.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> CenterLabelXColumn
		{
			get
			{
				return _CenterLabelXColumn;
			}
			set
			{
				if (_CenterLabelXColumn != value)
				{
					IFastItemColumn<object> CenterLabelXColumn_local = _CenterLabelXColumn;
					_CenterLabelXColumn = value;
					RaisePropertyChanged(CenterLabelXColumnPropertyName, CenterLabelXColumn_local, _CenterLabelXColumn);
				}
			}
		}
		internal const string CenterLabelYMemberPathPropertyName = "CenterLabelYMemberPath";
		private IFastItemColumn<object> _CenterLabelYColumn;
		internal const string CenterLabelYColumnPropertyName = "CenterLabelYColumn";

		/// <summary>
		/// Identifies the <see cref="CenterLabelYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="CenterLabelYMemberPath"/>
		public static readonly DependencyProperty CenterLabelYMemberPathProperty = DependencyProperty.Register(CenterLabelYMemberPathPropertyName, typeof(string), typeof(DataAnnotationPointLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(CenterLabelYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="CenterLabelXMemberPath"/> and <see cref="CenterLabelYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="CenterLabelXMemberPath"/> is used and <see cref="CenterLabelYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="CenterLabelXMemberPath"/>
		[XamTwoWayProperty(true)]
		[WidgetDefaultString("null")]
		public string CenterLabelYMemberPath
		{
			get
			{
				return (string)this.GetValue(CenterLabelYMemberPathProperty);
			}
			set
			{
				this.SetValue(CenterLabelYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the center label y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the center label.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> CenterLabelYColumn
		{
			get
			{
				return _CenterLabelYColumn;
			}
			set
			{
				if (_CenterLabelYColumn != value)
				{
					IFastItemColumn<object> CenterLabelYColumn_local = _CenterLabelYColumn;
					_CenterLabelYColumn = value;
					RaisePropertyChanged(CenterLabelYColumnPropertyName, CenterLabelYColumn_local, _CenterLabelYColumn);
				}
			}
		}
		internal const string CenterLabelXDisplayModePropertyName = "CenterLabelXDisplayMode";

		/// <summary>
		/// Identifies the <see cref="CenterLabelXDisplayMode"/> dependency property.
		/// </summary>
		/// <seealso cref="CenterLabelXDisplayMode"/>
		public static readonly DependencyProperty CenterLabelXDisplayModeProperty = DependencyProperty.Register(CenterLabelXDisplayModePropertyName, typeof(DataAnnotationDisplayMode), typeof(DataAnnotationPointLayer), new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(CenterLabelXDisplayModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the mode for the center label.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls whether the axis uses the
		/// annotation to automatically construct the Center label
		/// at runtime. This is not used when the center label collection
		/// is specified.
		/// </para>
		/// </remarks>
		/// <value>
		/// The default value is <see cref="DataAnnotationDisplayMode.Auto"/>.
		/// </value>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopyAttribute()]
		public DataAnnotationDisplayMode CenterLabelXDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)this.GetValue(CenterLabelXDisplayModeProperty);
			}
			set
			{
				this.SetValue(CenterLabelXDisplayModeProperty, value);
			}
		}
		internal const string CenterLabelYDisplayModePropertyName = "CenterLabelYDisplayMode";

		/// <summary>
		/// Identifies the <see cref="CenterLabelYDisplayMode"/> dependency property.
		/// </summary>
		/// <seealso cref="CenterLabelYDisplayMode"/>
		public static readonly DependencyProperty CenterLabelYDisplayModeProperty = DependencyProperty.Register(CenterLabelYDisplayModePropertyName, typeof(DataAnnotationDisplayMode), typeof(DataAnnotationPointLayer), new PropertyMetadata(DataAnnotationDisplayMode.Auto, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(CenterLabelYDisplayModePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// Gets or sets the mode for the center label.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls whether the axis uses the
		/// annotation to automatically construct the Center label
		/// at runtime. This is not used when the center label collection
		/// is specified.
		/// </para>
		/// </remarks>
		/// <value>
		/// The default value is <see cref="DataAnnotationDisplayMode.Auto"/>.
		/// </value>
		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopyAttribute()]
		public DataAnnotationDisplayMode CenterLabelYDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)this.GetValue(CenterLabelYDisplayModeProperty);
			}
			set
			{
				this.SetValue(CenterLabelYDisplayModeProperty, value);
			}
		}
		internal const string AnnotationBadgeEnabledXMemberPathPropertyName = "AnnotationBadgeEnabledXMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeEnabledXColumn;
		internal const string AnnotationBadgeEnabledXColumnPropertyName = "AnnotationBadgeEnabledXColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeEnabledXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeEnabledXMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeEnabledXMemberPathProperty = DependencyProperty.Register(AnnotationBadgeEnabledXMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeEnabledXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeEnabledXMemberPath"/> and <see cref="AnnotationBadgeEnabledYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeEnabledXMemberPath"/> is used and <see cref="AnnotationBadgeEnabledYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeEnabledYMemberPath"/>
		public string AnnotationBadgeEnabledXMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeEnabledXMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeEnabledXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge enabled x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge enabled.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeEnabledXColumn
		{
			get
			{
				return _AnnotationBadgeEnabledXColumn;
			}
			set
			{
				if (_AnnotationBadgeEnabledXColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeEnabledXColumn_local = _AnnotationBadgeEnabledXColumn;
					_AnnotationBadgeEnabledXColumn = value;
					RaisePropertyChanged(AnnotationBadgeEnabledXColumnPropertyName, AnnotationBadgeEnabledXColumn_local, _AnnotationBadgeEnabledXColumn);
				}
			}
		}
		internal const string AnnotationBadgeEnabledYMemberPathPropertyName = "AnnotationBadgeEnabledYMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeEnabledYColumn;
		internal const string AnnotationBadgeEnabledYColumnPropertyName = "AnnotationBadgeEnabledYColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeEnabledYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeEnabledYMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeEnabledYMemberPathProperty = DependencyProperty.Register(AnnotationBadgeEnabledYMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeEnabledYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeEnabledXMemberPath"/> and <see cref="AnnotationBadgeEnabledYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeEnabledXMemberPath"/> is used and <see cref="AnnotationBadgeEnabledYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeEnabledXMemberPath"/>
		public string AnnotationBadgeEnabledYMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeEnabledYMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeEnabledYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge enabled y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge enabled.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeEnabledYColumn
		{
			get
			{
				return _AnnotationBadgeEnabledYColumn;
			}
			set
			{
				if (_AnnotationBadgeEnabledYColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeEnabledYColumn_local = _AnnotationBadgeEnabledYColumn;
					_AnnotationBadgeEnabledYColumn = value;
					RaisePropertyChanged(AnnotationBadgeEnabledYColumnPropertyName, AnnotationBadgeEnabledYColumn_local, _AnnotationBadgeEnabledYColumn);
				}
			}
		}
		internal const string AnnotationBadgeBackgroundXMemberPathPropertyName = "AnnotationBadgeBackgroundXMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeBackgroundXColumn;
		internal const string AnnotationBadgeBackgroundXColumnPropertyName = "AnnotationBadgeBackgroundXColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeBackgroundXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeBackgroundXMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeBackgroundXMemberPathProperty = DependencyProperty.Register(AnnotationBadgeBackgroundXMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeBackgroundXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeBackgroundXMemberPath"/> and <see cref="AnnotationBadgeBackgroundYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeBackgroundXMemberPath"/> is used and <see cref="AnnotationBadgeBackgroundYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeBackgroundYMemberPath"/>
		public string AnnotationBadgeBackgroundXMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeBackgroundXMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeBackgroundXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge background x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge background.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeBackgroundXColumn
		{
			get
			{
				return _AnnotationBadgeBackgroundXColumn;
			}
			set
			{
				if (_AnnotationBadgeBackgroundXColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeBackgroundXColumn_local = _AnnotationBadgeBackgroundXColumn;
					_AnnotationBadgeBackgroundXColumn = value;
					RaisePropertyChanged(AnnotationBadgeBackgroundXColumnPropertyName, AnnotationBadgeBackgroundXColumn_local, _AnnotationBadgeBackgroundXColumn);
				}
			}
		}
		internal const string AnnotationBadgeBackgroundYMemberPathPropertyName = "AnnotationBadgeBackgroundYMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeBackgroundYColumn;
		internal const string AnnotationBadgeBackgroundYColumnPropertyName = "AnnotationBadgeBackgroundYColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeBackgroundYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeBackgroundYMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeBackgroundYMemberPathProperty = DependencyProperty.Register(AnnotationBadgeBackgroundYMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeBackgroundYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeBackgroundXMemberPath"/> and <see cref="AnnotationBadgeBackgroundYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeBackgroundXMemberPath"/> is used and <see cref="AnnotationBadgeBackgroundYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeBackgroundXMemberPath"/>
		public string AnnotationBadgeBackgroundYMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeBackgroundYMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeBackgroundYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge background y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge background.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeBackgroundYColumn
		{
			get
			{
				return _AnnotationBadgeBackgroundYColumn;
			}
			set
			{
				if (_AnnotationBadgeBackgroundYColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeBackgroundYColumn_local = _AnnotationBadgeBackgroundYColumn;
					_AnnotationBadgeBackgroundYColumn = value;
					RaisePropertyChanged(AnnotationBadgeBackgroundYColumnPropertyName, AnnotationBadgeBackgroundYColumn_local, _AnnotationBadgeBackgroundYColumn);
				}
			}
		}
		internal const string AnnotationBadgeOutlineXMemberPathPropertyName = "AnnotationBadgeOutlineXMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeOutlineXColumn;
		internal const string AnnotationBadgeOutlineXColumnPropertyName = "AnnotationBadgeOutlineXColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeOutlineXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeOutlineXMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeOutlineXMemberPathProperty = DependencyProperty.Register(AnnotationBadgeOutlineXMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeOutlineXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeOutlineXMemberPath"/> and <see cref="AnnotationBadgeOutlineYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeOutlineXMemberPath"/> is used and <see cref="AnnotationBadgeOutlineYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeOutlineYMemberPath"/>
		public string AnnotationBadgeOutlineXMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeOutlineXMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeOutlineXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge outline x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge outline.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeOutlineXColumn
		{
			get
			{
				return _AnnotationBadgeOutlineXColumn;
			}
			set
			{
				if (_AnnotationBadgeOutlineXColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeOutlineXColumn_local = _AnnotationBadgeOutlineXColumn;
					_AnnotationBadgeOutlineXColumn = value;
					RaisePropertyChanged(AnnotationBadgeOutlineXColumnPropertyName, AnnotationBadgeOutlineXColumn_local, _AnnotationBadgeOutlineXColumn);
				}
			}
		}
		internal const string AnnotationBadgeOutlineYMemberPathPropertyName = "AnnotationBadgeOutlineYMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeOutlineYColumn;
		internal const string AnnotationBadgeOutlineYColumnPropertyName = "AnnotationBadgeOutlineYColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeOutlineYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeOutlineYMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeOutlineYMemberPathProperty = DependencyProperty.Register(AnnotationBadgeOutlineYMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeOutlineYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeOutlineXMemberPath"/> and <see cref="AnnotationBadgeOutlineYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeOutlineXMemberPath"/> is used and <see cref="AnnotationBadgeOutlineYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeOutlineXMemberPath"/>
		public string AnnotationBadgeOutlineYMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeOutlineYMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeOutlineYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge outline y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge outline.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeOutlineYColumn
		{
			get
			{
				return _AnnotationBadgeOutlineYColumn;
			}
			set
			{
				if (_AnnotationBadgeOutlineYColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeOutlineYColumn_local = _AnnotationBadgeOutlineYColumn;
					_AnnotationBadgeOutlineYColumn = value;
					RaisePropertyChanged(AnnotationBadgeOutlineYColumnPropertyName, AnnotationBadgeOutlineYColumn_local, _AnnotationBadgeOutlineYColumn);
				}
			}
		}
		internal const string AnnotationBadgeImageXMemberPathPropertyName = "AnnotationBadgeImageXMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeImageXColumn;
		internal const string AnnotationBadgeImageXColumnPropertyName = "AnnotationBadgeImageXColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeImageXMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeImageXMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeImageXMemberPathProperty = DependencyProperty.Register(AnnotationBadgeImageXMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeImageXMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeImageXMemberPath"/> and <see cref="AnnotationBadgeImageYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeImageXMemberPath"/> is used and <see cref="AnnotationBadgeImageYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeImageYMemberPath"/>
		public string AnnotationBadgeImageXMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeImageXMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeImageXMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge image x.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge image.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeImageXColumn
		{
			get
			{
				return _AnnotationBadgeImageXColumn;
			}
			set
			{
				if (_AnnotationBadgeImageXColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeImageXColumn_local = _AnnotationBadgeImageXColumn;
					_AnnotationBadgeImageXColumn = value;
					RaisePropertyChanged(AnnotationBadgeImageXColumnPropertyName, AnnotationBadgeImageXColumn_local, _AnnotationBadgeImageXColumn);
				}
			}
		}
		internal const string AnnotationBadgeImageYMemberPathPropertyName = "AnnotationBadgeImageYMemberPath";
		private IFastItemColumn<object> _AnnotationBadgeImageYColumn;
		internal const string AnnotationBadgeImageYColumnPropertyName = "AnnotationBadgeImageYColumn";

		/// <summary>
		/// Identifies the <see cref="AnnotationBadgeImageYMemberPath"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">See the <see cref="DependencyProperty"/> to learn more about using DependencyProperties.
		/// </para>
		/// </remarks>
		/// <seealso cref="AnnotationBadgeImageYMemberPath"/>
		public static readonly DependencyProperty AnnotationBadgeImageYMemberPathProperty = DependencyProperty.Register(AnnotationBadgeImageYMemberPathPropertyName, typeof(string), typeof(DataAnnotationAxisLayer), new PropertyMetadata((string)null, (sender, e) => { ((DataAnnotationPointLayer)sender).RaisePropertyChanged(AnnotationBadgeImageYMemberPathPropertyName, e.OldValue, e.NewValue); }));

		/// <remarks>
		/// <para class="body">
		/// This property is used to set member path to values in
		/// a collection specified as the <see cref="DataConnectorBase.ItemsSource"/>
		/// object.
		/// </para>
		/// <para class="note">
		/// <span class="label Note">Note:</span> <see cref="AnnotationBadgeImageXMemberPath"/> and <see cref="AnnotationBadgeImageYMemberPath"/> cannot both be set.
		/// If both values are set, <see cref="AnnotationBadgeImageXMemberPath"/> is used and <see cref="AnnotationBadgeImageYMemberPath"/> is ignored.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		/// <seealso cref="DataConnectorBase.ItemsSource"/>
		/// <seealso cref="AnnotationBadgeImageXMemberPath"/>
		public string AnnotationBadgeImageYMemberPath
		{
			get
			{
				return (string)this.GetValue(AnnotationBadgeImageYMemberPathProperty);
			}
			set
			{
				this.SetValue(AnnotationBadgeImageYMemberPathProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the fast item column for the annotation badge image y.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns an object that represents the
		/// set of fast item column for the annotation badge image.
		/// </para>
		/// </remarks>
		/// <value>The default value is null.</value>
		protected internal IFastItemColumn<object> AnnotationBadgeImageYColumn
		{
			get
			{
				return _AnnotationBadgeImageYColumn;
			}
			set
			{
				if (_AnnotationBadgeImageYColumn != value)
				{
					IFastItemColumn<object> AnnotationBadgeImageYColumn_local = _AnnotationBadgeImageYColumn;
					_AnnotationBadgeImageYColumn = value;
					RaisePropertyChanged(AnnotationBadgeImageYColumnPropertyName, AnnotationBadgeImageYColumn_local, _AnnotationBadgeImageYColumn);
				}
			}
		}

		/// <summary>
		/// Resolves a start or end label mode. Only Auto is rewritten, and only to Hidden when the
		/// layer does not target the axis being labelled; an explicit mode passes through
		/// unchanged. The non-short-circuit &amp; is harmless here because both operands are plain
		/// values with no side effects.
		/// </summary>
		internal DataAnnotationDisplayMode ResolveValueMode(DataAnnotationDisplayMode displayMode, bool isNotTargetingAxis)
		{
			if (displayMode == DataAnnotationDisplayMode.Auto & isNotTargetingAxis)
			{
				return DataAnnotationDisplayMode.Hidden;
			}
			return displayMode;
		}

		/// <summary>
		/// Resolves the center label mode. Auto becomes Hidden either when there is no center label
		/// text (null or empty) or when the layer does not target the axis. An explicit Visible
		/// therefore shows the center label even when its text is empty.
		/// </summary>
		internal DataAnnotationDisplayMode ResolveCenterMode(DataAnnotationDisplayMode displayMode, bool isNotTargetingAxis, string centerLabel)
		{
			// Both conditions hang off Auto: an empty label alone does not hide an explicitly
			// chosen mode.
			if (displayMode == DataAnnotationDisplayMode.Auto && (string.IsNullOrEmpty(centerLabel) || isNotTargetingAxis))
			{
				return DataAnnotationDisplayMode.Hidden;
			}
			return displayMode;
		}

		/// <summary>
		/// Handles the <see cref="DataConnectorBase.OnPropertyUpdated"/> event from the <see cref="DataConnectorBase"/> class.
		/// </summary>
		/// <param name="sender">The object which contains the property that changed.</param>
		/// <param name="propertyName">The name of the property that was changed.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// The base handler runs first so that base-class properties such as ItemsSource are
			// handled before this layer re-registers its own columns.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			// Each member path change swaps its column: the old column is deregistered before the
			// new one is registered, so the data source never holds two columns for the same role.
			// Assigning the column property then raises its own change, which reaches the cases
			// further down and dirties the annotation.
			switch (propertyName)
			{
				case StartValueXMemberPathPropertyName:
					{
						// Deregistering happens before the path is re-read, because the old column
						// is still referenced by the property at this point; registering first
						// would overwrite and lose it.
						this.DeregisterColumn(this.StartValueXColumn);
						// Value paths use double columns; every label, colour, flag and image path
						// uses object columns.
						this.StartValueXColumn = this.RegisterDoubleColumn(this.StartValueXMemberPath);
						break;
					}
				case StartValueYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.StartValueYColumn);
						this.StartValueYColumn = this.RegisterDoubleColumn(this.StartValueYMemberPath);
						break;
					}
				case StartLabelXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.StartLabelXColumn);
						this.StartLabelXColumn = this.RegisterObjectColumn(this.StartLabelXMemberPath);
						break;
					}
				case StartLabelYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.StartLabelYColumn);
						this.StartLabelYColumn = this.RegisterObjectColumn(this.StartLabelYMemberPath);
						break;
					}
				case EndValueXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.EndValueXColumn);
						this.EndValueXColumn = this.RegisterDoubleColumn(this.EndValueXMemberPath);
						break;
					}
				case EndValueYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.EndValueYColumn);
						this.EndValueYColumn = this.RegisterDoubleColumn(this.EndValueYMemberPath);
						break;
					}
				case EndLabelXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.EndLabelXColumn);
						this.EndLabelXColumn = this.RegisterObjectColumn(this.EndLabelXMemberPath);
						break;
					}
				case EndLabelYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.EndLabelYColumn);
						this.EndLabelYColumn = this.RegisterObjectColumn(this.EndLabelYMemberPath);
						break;
					}
				case CenterLabelXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.CenterLabelXColumn);
						this.CenterLabelXColumn = this.RegisterObjectColumn(this.CenterLabelXMemberPath);
						break;
					}
				case CenterLabelYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.CenterLabelYColumn);
						this.CenterLabelYColumn = this.RegisterObjectColumn(this.CenterLabelYMemberPath);
						break;
					}
				case AnnotationBadgeBackgroundXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeBackgroundXColumn);
						this.AnnotationBadgeBackgroundXColumn = this.RegisterObjectColumn(this.AnnotationBadgeBackgroundXMemberPath);
						break;
					}
				case AnnotationBadgeBackgroundYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeBackgroundYColumn);
						this.AnnotationBadgeBackgroundYColumn = this.RegisterObjectColumn(this.AnnotationBadgeBackgroundYMemberPath);
						break;
					}
				case AnnotationBadgeOutlineXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeOutlineXColumn);
						this.AnnotationBadgeOutlineXColumn = this.RegisterObjectColumn(this.AnnotationBadgeOutlineXMemberPath);
						break;
					}
				case AnnotationBadgeOutlineYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeOutlineYColumn);
						this.AnnotationBadgeOutlineYColumn = this.RegisterObjectColumn(this.AnnotationBadgeOutlineYMemberPath);
						break;
					}
				// The enabled flags are read as object columns and cast to bool later in
				// GetBadgeEnabled, so the bound member must hold bool values or null.
				case AnnotationBadgeEnabledXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeEnabledXColumn);
						this.AnnotationBadgeEnabledXColumn = this.RegisterObjectColumn(this.AnnotationBadgeEnabledXMemberPath);
						break;
					}
				case AnnotationBadgeEnabledYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeEnabledYColumn);
						this.AnnotationBadgeEnabledYColumn = this.RegisterObjectColumn(this.AnnotationBadgeEnabledYMemberPath);
						break;
					}
				case AnnotationBadgeImageXMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeImageXColumn);
						this.AnnotationBadgeImageXColumn = this.RegisterObjectColumn(this.AnnotationBadgeImageXMemberPath);
						break;
					}
				case AnnotationBadgeImageYMemberPathPropertyName:
					{
						this.DeregisterColumn(this.AnnotationBadgeImageYColumn);
						this.AnnotationBadgeImageYColumn = this.RegisterObjectColumn(this.AnnotationBadgeImageYMemberPath);
						break;
					}
				// Column swaps, display mode changes and badge column swaps all end in the same
				// redraw request; they are kept as separate groups but behave identically.
				case StartValueXColumnPropertyName:
				case StartValueYColumnPropertyName:
				case EndValueXColumnPropertyName:
				case EndValueYColumnPropertyName:
					{
						// A column set to the same instance raises nothing, because the setters
						// compare before raising, so no redraw is requested in that case.
						this.DirtyAnnotation();
						break;
					}
				case StartLabelXColumnPropertyName:
				case StartLabelYColumnPropertyName:
				case EndLabelXColumnPropertyName:
				case EndLabelYColumnPropertyName:
				case CenterLabelXColumnPropertyName:
				case CenterLabelYColumnPropertyName:
					{
						this.DirtyAnnotation();
						break;
					}
				case StartLabelXDisplayModePropertyName:
				case StartLabelYDisplayModePropertyName:
				case EndLabelXDisplayModePropertyName:
				case EndLabelYDisplayModePropertyName:
				case CenterLabelXDisplayModePropertyName:
				case CenterLabelYDisplayModePropertyName:
					{
						this.DirtyAnnotation();
						break;
					}
				case AnnotationBadgeBackgroundXColumnPropertyName:
				case AnnotationBadgeBackgroundYColumnPropertyName:
				case AnnotationBadgeOutlineXColumnPropertyName:
				case AnnotationBadgeOutlineYColumnPropertyName:
				case AnnotationBadgeEnabledXColumnPropertyName:
				case AnnotationBadgeEnabledYColumnPropertyName:
				case AnnotationBadgeImageXColumnPropertyName:
				case AnnotationBadgeImageYColumnPropertyName:
					{
						this.DirtyAnnotation();
						break;
					}
			}
		}

		/// <summary>
		/// Called by the <see cref="ItemsSource"/> DependencyProperty's PropertyChanged handler before the next available step
		/// that operations in a Refresh can be operated upon after ItemsSource is changed.
		/// </summary>
		/// <param name="oldValue">ItemsSourc's previous value that will be transitioned from.</param>
		/// <param name="newValue">ItemsSourc's next value to be transitioned to.</param>
		protected override void OnItemsSourceChanged(object oldValue, object newValue)
		{
			// The base class runs first; the columns are then moved from the old data source to
			// the new one.
			base.OnItemsSourceChanged(oldValue, newValue);
			// Columns are only released when the old value is a fast item source, since only such
			// a source registered them. Each column is deregistered before its property is
			// cleared; clearing first would leave nothing to deregister.
			if (oldValue is IFastItemsSource)
			{
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.StartValueXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.StartValueYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.EndValueXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.EndValueYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.StartLabelXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.StartLabelYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.EndLabelXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.EndLabelYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.CenterLabelXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.CenterLabelYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeBackgroundXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeBackgroundYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeOutlineXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeOutlineYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeEnabledXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeEnabledYColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeImageXColumn);
				((IFastItemsSource)oldValue).DeregisterColumn((IFastItemColumnPropertyName)this.AnnotationBadgeImageYColumn);
				// Nulling each column raises its change event and so dirties the annotation; a
				// column already null raises nothing.
				this.StartValueXColumn = null;
				this.StartValueYColumn = null;
				this.EndValueXColumn = null;
				this.EndValueYColumn = null;
				this.StartLabelXColumn = null;
				this.StartLabelYColumn = null;
				this.EndLabelXColumn = null;
				this.EndLabelYColumn = null;
				this.CenterLabelXColumn = null;
				this.CenterLabelYColumn = null;
				this.AnnotationBadgeBackgroundXColumn = null;
				this.AnnotationBadgeBackgroundYColumn = null;
				this.AnnotationBadgeOutlineXColumn = null;
				this.AnnotationBadgeOutlineYColumn = null;
				this.AnnotationBadgeEnabledXColumn = null;
				this.AnnotationBadgeEnabledYColumn = null;
				this.AnnotationBadgeImageXColumn = null;
				this.AnnotationBadgeImageYColumn = null;
			}
			// Every column is rebuilt from the current member paths. A path left null still goes
			// through RegisterDoubleColumn or RegisterObjectColumn, so what a column holds then
			// depends on those helpers.
			if (newValue is IFastItemsSource)
			{
				// Value columns are registered before label and badge columns; each assignment
				// triggers its own redraw request.
				this.StartValueXColumn = this.RegisterDoubleColumn(this.StartValueXMemberPath);
				this.StartValueYColumn = this.RegisterDoubleColumn(this.StartValueYMemberPath);
				this.EndValueXColumn = this.RegisterDoubleColumn(this.EndValueXMemberPath);
				this.EndValueYColumn = this.RegisterDoubleColumn(this.EndValueYMemberPath);
				this.StartLabelXColumn = this.RegisterObjectColumn(this.StartLabelXMemberPath);
				this.StartLabelYColumn = this.RegisterObjectColumn(this.StartLabelYMemberPath);
				this.EndLabelXColumn = this.RegisterObjectColumn(this.EndLabelXMemberPath);
				this.EndLabelYColumn = this.RegisterObjectColumn(this.EndLabelYMemberPath);
				this.CenterLabelXColumn = this.RegisterObjectColumn(this.CenterLabelXMemberPath);
				this.CenterLabelYColumn = this.RegisterObjectColumn(this.CenterLabelYMemberPath);
				this.AnnotationBadgeBackgroundXColumn = this.RegisterObjectColumn(this.AnnotationBadgeBackgroundXMemberPath);
				this.AnnotationBadgeBackgroundYColumn = this.RegisterObjectColumn(this.AnnotationBadgeBackgroundYMemberPath);
				this.AnnotationBadgeOutlineXColumn = this.RegisterObjectColumn(this.AnnotationBadgeOutlineXMemberPath);
				this.AnnotationBadgeOutlineYColumn = this.RegisterObjectColumn(this.AnnotationBadgeOutlineYMemberPath);
				this.AnnotationBadgeEnabledXColumn = this.RegisterObjectColumn(this.AnnotationBadgeEnabledXMemberPath);
				this.AnnotationBadgeEnabledYColumn = this.RegisterObjectColumn(this.AnnotationBadgeEnabledYMemberPath);
				this.AnnotationBadgeImageXColumn = this.RegisterObjectColumn(this.AnnotationBadgeImageXMemberPath);
				this.AnnotationBadgeImageYColumn = this.RegisterObjectColumn(this.AnnotationBadgeImageYMemberPath);
			}
		}

		/// <summary>
		/// Returns the a Brush appropriate for the current index of a collection representing a colorized
		/// annotation badge type.
		/// </summary>
		/// <param name="index">Data point index.</param>
		/// <param name="isOutline">True if badge legend is representing outline, false if representing background.</param>
		/// <param name="isVerticalAxis">True if the legend item belongs to YAxis.</param>
		/// <param name="annotationBackground">Brush value of the DataAnnotationBase.Background's Brush property.</param>
		/// <returns>Brush for the legend item.</returns>
		protected override Brush GetBadgeColor(int index, bool isOutline, bool isVerticalAxis, Brush annotationBackground)
		{
			// The background and outline branches follow the same rule: a per-item brush from the
			// axis-specific column wins, otherwise the layer-wide brush or a contrast against the
			// annotation background is used.
			if (!isOutline)
			{
				// The Y column is used for the vertical axis and the X column otherwise; there is
				// no fallback from one axis column to the other.
				Brush key = isVerticalAxis ? GetBrushFromColumn(index, AnnotationBadgeBackgroundYColumn) : GetBrushFromColumn(index, AnnotationBadgeBackgroundXColumn);
				// A null result, whether from a missing column, an out-of-range index or a null
				// item, falls back to the layer-wide background.
				if (key == null)
				{
					key = this.GetBrushOrContrast(this.AnnotationBadgeBackground, annotationBackground);
				}
				return key;
			}

			else
			{
				// Outline colour is resolved the same way from the outline columns.
				Brush key2 = isVerticalAxis ? GetBrushFromColumn(index, AnnotationBadgeOutlineYColumn) : GetBrushFromColumn(index, AnnotationBadgeOutlineXColumn);
				if (key2 == null)
				{
					// With no per-item outline, the layer-wide outline or its contrast with the
					// annotation background is used.
					key2 = this.GetBrushOrContrast(this.AnnotationBadgeOutline, annotationBackground);
				}
				return key2;
			}
		}

		/// <summary>
		/// Returns a boolean indicator based on data value's Enabled property.
		/// </summary>
		/// <param name="index">Data point index.</param>
		/// <param name="isVerticalAxis">True if the legend item belongs to YAxis.</param>
		/// <returns></returns>
		protected override bool GetBadgeEnabled(int index, bool isVerticalAxis)
		{
			// The Y column serves the vertical axis; the X column serves the horizontal one.
			var column = isVerticalAxis ? AnnotationBadgeEnabledYColumn : AnnotationBadgeEnabledXColumn;
			// A missing column or an index at or past the column count falls back to the
			// layer-wide AnnotationBadgeEnabled. For example, with Count 3, index 3 uses the
			// default. A negative index is not caught here.
			if (column == null || column.Count <= index)
			{
				return AnnotationBadgeEnabled;
			}
			var res = column[index];
			// A null item also falls back to the layer-wide setting, so data can leave single
			// points undecided.
			if (res == null)
			{
				return AnnotationBadgeEnabled;
			}
			// A non-null item is cast straight to bool; any other boxed type throws
			// InvalidCastException.
			return (bool)res;
		}

		/// <summary>
		/// Returns an image string for a data source value at a given index.
		/// </summary>
		/// <param name="index">Data point index.</param>
		/// <param name="isVerticalAxis">True if the legend item belongs to YAxis.</param>
		/// <returns></returns>
		protected override string GetBadgeImagePath(int index, bool isVerticalAxis)
		{
			// Image paths are read through GetLabelAt, so the same index and null handling as for
			// labels applies.
			var column = isVerticalAxis ? AnnotationBadgeImageYColumn : AnnotationBadgeImageXColumn;
			var imagePath = GetLabelAt(index, column);
			// When no per-item path is found, the layer-wide AnnotationBadgeImagePath is used. An
			// empty string counts as a real value and is returned as is.
			if (imagePath == null)
			{
				return AnnotationBadgeImagePath;
			}
			return imagePath;
		}
	}
}
