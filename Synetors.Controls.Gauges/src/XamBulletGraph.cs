using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Synetors;
using Synetors.Controls.Gauges.VisualData;
using Synetors.Windows.Licensing;


namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Represents a Bullet Graph control.
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[Synetors.Windows.Licensing.UltraLicense("XamBulletGraph", Synetors.Windows.Licensing.UltraLicenseAttribute.WpfProductType.DataVisualization)]
	[System.Runtime.CompilerServices.MainWidget("BulletGraph")]
	[System.Runtime.CompilerServices.XamiOSTreatAsDouble]
	[System.Runtime.CompilerServices.Widget("BulletGraph")]
	[System.Runtime.CompilerServices.WidgetModule( "BulletGraph" )] 
	[TemplatePart(Name="Root", Type=typeof(UIElement))]
	[TemplatePart(Name="RootCanvas", Type=typeof(Canvas))]
	public class XamBulletGraph : Control
	{
		#region Members

		internal const string TransitionProgressPropertyName = "TransitionProgress";
		internal const string OrientationPropertyName = "Orientation";
		internal const string RangesPropertyName = "Ranges";
		internal const string RangeBrushesPropertyName = "RangeBrushes";
		internal const string RangeOutlinesPropertyName = "RangeOutlines";
		internal const string MinimumValuePropertyName = "MinimumValue";
		internal const string MaximumValuePropertyName = "MaximumValue";
		internal const string TargetValuePropertyName = "TargetValue";
		internal const string TargetValueNamePropertyName = "TargetValueName";
		internal const string ValuePropertyName = "Value";
		internal const string ValueNamePropertyName = "ValueName";
		internal const string RangeInnerExtentPropertyName = "RangeInnerExtent";
		internal const string RangeOuterExtentPropertyName = "RangeOuterExtent";
		internal const string ValueInnerExtentPropertyName = "ValueInnerExtent";
		internal const string ValueOuterExtentPropertyName = "ValueOuterExtent";
		internal const string IntervalPropertyName = "Interval";
		internal const string TicksPostInitialPropertyName = "TicksPostInitial";
		internal const string TicksPreTerminalPropertyName = "TicksPreTerminal";
		internal const string LabelIntervalPropertyName = "LabelInterval";
		private const double defaultLabelExtent = 0;
		internal const string LabelExtentPropertyName = "LabelExtent";
		internal const string LabelsPostInitialPropertyName = "LabelsPostInitial";
		internal const string LabelsPreTerminalPropertyName = "LabelsPreTerminal";
		internal const string MinorTickCountPropertyName = "MinorTickCount";
		private const double tickStartExtentValue = 0.1;
		internal const string TickStartExtentPropertyName = "TickStartExtent";
		internal const string TickEndExtentPropertyName = "TickEndExtent";
		internal const string TickStrokeThicknessPropertyName = "TickStrokeThickness";
		internal const string TickBrushPropertyName = "TickBrush";
		internal const string FontBrushPropertyName = "FontBrush";
		internal const string ValueBrushPropertyName = "ValueBrush";
		internal const string ValueOutlinePropertyName = "ValueOutline";
		internal const string ValueStrokeThicknessPropertyName = "ValueStrokeThickness";
		internal const string MinorTickStartExtentPropertyName = "MinorTickStartExtent";
		internal const string MinorTickEndExtentPropertyName = "MinorTickEndExtent";
		internal const string MinorTickStrokeThicknessPropertyName = "MinorTickStrokeThickness";
		internal const string MinorTickBrushPropertyName = "MinorTickBrush";
		internal const string IsScaleInvertedPropertyName = "IsScaleInverted";
		internal const string BackingBrushPropertyName = "BackingBrush";
		internal const string BackingOutlinePropertyName = "BackingOutline";
		internal const string BackingStrokeThicknessPropertyName = "BackingStrokeThickness";
		internal const string BackingInnerExtentPropertyName = "BackingInnerExtent";
		internal const string BackingOuterExtentPropertyName = "BackingOuterExtent";
		internal const string ScaleStartExtentPropertyName = "ScaleStartExtent";
		internal const string ScaleEndExtentPropertyName = "ScaleEndExtent";
		internal const string TargetValueBrushPropertyName = "TargetValueBrush";
		internal const string TargetValueBreadthPropertyName = "TargetValueBreadth";
		internal const string TargetValueInnerExtentPropertyName = "TargetValueInnerExtent";
		internal const string TargetValueOuterExtentPropertyName = "TargetValueOuterExtent";
		internal const string TargetValueOutlinePropertyName = "TargetValueOutline";
		internal const string TargetValueStrokeThicknessPropertyName = "TargetValueStrokeThickness";
		internal const string MergeViewPortsPropertyName = "MergeViewPorts";
		internal const string LabelFormatPropertyName = "LabelFormat";
		internal const string TitlePropertyName = "Title";
		internal const string SubtitlePropertyName = "Subtitle";
		internal const string TitlesPositionPropertyName = "TitlesPosition";
		internal const string TitleStylePropertyName = "TitleStyle";
		internal const string SubtitleStylePropertyName = "SubtitleStyle";
		internal const string TitlesHorizontalRatioPropertyName = "TitlesHorizontalRatio";
		internal const string TransitionDurationPropertyName = "TransitionDuration";
		internal const string ShowToolTipTimeoutPropertyName = "ShowToolTipTimeout";
		internal const string RangeToolTipPropertyName = "RangeToolTip";
		internal const string ValueToolTipPropertyName = "ValueToolTip";
		internal const string TargetValueToolTipPropertyName = "TargetValueToolTip";

		public static readonly DependencyProperty OrientationProperty;
		public static readonly DependencyProperty RangesProperty;
		public static readonly DependencyProperty RangeBrushesProperty;
		public static readonly DependencyProperty RangeOutlinesProperty;
		public static readonly DependencyProperty MinimumValueProperty;
		public static readonly DependencyProperty MaximumValueProperty;
		public static readonly DependencyProperty TargetValueProperty;
		public static readonly DependencyProperty TargetValueNameProperty;
		public static readonly DependencyProperty ValueProperty;
		public static readonly DependencyProperty ValueNameProperty;
		public static readonly DependencyProperty RangeInnerExtentProperty;
		public static readonly DependencyProperty RangeOuterExtentProperty;
		public static readonly DependencyProperty ValueInnerExtentProperty;
		public static readonly DependencyProperty ValueOuterExtentProperty;
		public static readonly DependencyProperty IntervalProperty;
		public static readonly DependencyProperty TicksPostInitialProperty;
		public static readonly DependencyProperty TicksPreTerminalProperty;
		public static readonly DependencyProperty LabelIntervalProperty;
		public static readonly DependencyProperty LabelExtentProperty;
		public static readonly DependencyProperty LabelsPostInitialProperty;
		public static readonly DependencyProperty LabelsPreTerminalProperty;
		public static readonly DependencyProperty MinorTickCountProperty;
		public static readonly DependencyProperty TickStartExtentProperty;
		public static readonly DependencyProperty TickEndExtentProperty;
		public static readonly DependencyProperty TickStrokeThicknessProperty;
		public static readonly DependencyProperty TickBrushProperty;
		public static readonly DependencyProperty FontBrushProperty;
		public static readonly DependencyProperty ValueBrushProperty;
		public static readonly DependencyProperty ValueOutlineProperty;
		public static readonly DependencyProperty ValueStrokeThicknessProperty;
		public static readonly DependencyProperty MinorTickStartExtentProperty;
		public static readonly DependencyProperty MinorTickEndExtentProperty;
		public static readonly DependencyProperty MinorTickStrokeThicknessProperty;
		public static readonly DependencyProperty MinorTickBrushProperty;
		public static readonly DependencyProperty IsScaleInvertedProperty;
		public static readonly DependencyProperty BackingBrushProperty;
		public static readonly DependencyProperty BackingOutlineProperty;
		public static readonly DependencyProperty BackingStrokeThicknessProperty;
		public static readonly DependencyProperty BackingInnerExtentProperty;
		public static readonly DependencyProperty BackingOuterExtentProperty;
		public static readonly DependencyProperty ScaleStartExtentProperty;
		public static readonly DependencyProperty ScaleEndExtentProperty;
		public static readonly DependencyProperty TargetValueBrushProperty;
		public static readonly DependencyProperty TargetValueBreadthProperty;
		public static readonly DependencyProperty TargetValueInnerExtentProperty;
		public static readonly DependencyProperty TargetValueOuterExtentProperty;
		public static readonly DependencyProperty TargetValueOutlineProperty;
		public static readonly DependencyProperty TargetValueStrokeThicknessProperty;
		private static readonly DependencyProperty MergeViewPortsProperty;
		public static readonly DependencyProperty LabelFormatProperty;
		public static readonly DependencyProperty TitleProperty;
		public static readonly DependencyProperty SubtitleProperty;
		public static readonly DependencyProperty TitlesPositionProperty;
		public static readonly DependencyProperty TitleStyleProperty;
		public static readonly DependencyProperty SubtitleStyleProperty;
		public static readonly DependencyProperty TitlesHorizontalRatioProperty;
		public static readonly DependencyProperty TransitionDurationProperty;
		public static readonly DependencyProperty ShowToolTipTimeoutProperty;
		public static readonly DependencyProperty RangeToolTipProperty;
		public static readonly DependencyProperty ValueToolTipProperty;
		public static readonly DependencyProperty TargetValueToolTipProperty;

		private double _actualMinimumValue;
		private double _actualMaximumValue = 100;
		private double _transitionProgress;

		private Size _titlesSize;
		private Size _labelsSize;
		private Rect _viewport;
		private Rect _scaleViewport;
		private Rect _backingViewport;
		private Size _lastSize = new Size( double.NaN, double.NaN );
		private Size _drawingSize = new Size( double.NaN, double.NaN );

		private List<TextBlock> _displayedLabels = new List<TextBlock>( );
		private List<TextBlock> _displayedTitles = new List<TextBlock>( );
		private List<Path> _displayedTicks = new List<Path>( );
		private List<Path> _displayedRanges = new List<Path>( );
		
		#endregion // Members

        #region BulletGraph callback methods

        protected internal DoubleAnimator Animator { get; set; }

        private void Animator_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Every animator tick goes through TransitionProgress, so OnPropertyChanged can redraw
            // the interpolated frame.
            TransitionProgress = Animator.TransitionProgress;
        }

        [System.Runtime.CompilerServices.XamSuppressWidgetMember]
        public bool Animating
        {
            get
            {
                return this.Animator.AnimationActive();
            }
        }

        [System.Runtime.CompilerServices.XamSuppressWidgetMember]
        public double TransitionProgress
        {
            get
            {
                return this._transitionProgress;
            }
            private set
            {
                double oldValue = this._transitionProgress;
                this._transitionProgress = value;
                OnPropertyChanged( TransitionProgressPropertyName, oldValue, this._transitionProgress );
            }
        }

        private void StartAnimation()
        {
            // The progress is reset directly, without raising a change, so no frame is rendered
            // before the animator starts.
            _transitionProgress = 0;
            this.Animator.Stop();
            this.Animator.Start();
        }

        private bool ShouldAnimate
        {
            get
            {
                return this.TransitionDuration > 0;
            }
        }

        #endregion // BulletGraph callback methods

        #region Events

        public event FormatLinearGraphLabelHandler FormatLabel;

        public event AlignLinearGraphLabelHandler AlignLabel;

        #endregion // Events

        public XamBulletGraph( )
		{
            // The view is created first because the property change handlers, including the one
            // raised by the Ranges assignment below, call into it.
            View = new XamBulletGraphView( this );
            View.OnInit( );

			_viewport = Rect.Empty;
			_scaleViewport = Rect.Empty;
			_backingViewport = Rect.Empty;

            PreviousFrame = new BulletGraphFrame( );
            NextFrame = new BulletGraphFrame( );
			CurrentFrame = new BulletGraphFrame( );
			// Assigning Ranges goes through OnPropertyChanged, which hooks the collection's change
			// event.
			Ranges = new LinearGraphRangeCollection( );
			IsDirty = true;

            // The animator runs progress from 0 to 1 over TransitionDuration, which is 0 until the
            // user sets it.
            Animator = new DoubleAnimator( 0, 1, TransitionDuration );
            Animator.PropertyChanged += Animator_PropertyChanged;
            
			this.DefaultStyleKey = typeof( XamBulletGraph );

			Synetors.Windows.Utilities.ValidateLicense( typeof( XamBulletGraph ), this );

			RangeShapes = new StackPool<Path>( )
			{
				Activate = View.RangePathActivate,
				Deactivate = View.RangePathDeactivate,
				Destroy = View.RangePathDestroy,
				Create = View.RangePathCreate
			};

			Ticks = new StackPool<Path>( )
			{
				Activate = View.PathActivate,
				Deactivate = View.PathDeactivate,
				Destroy = View.PathDestroy,
				Create = View.PathCreate
			};

			MinorTicks = new StackPool<Path>( )
			{
				Activate = View.PathActivate,
				Deactivate = View.PathDeactivate,
				Destroy = View.PathDestroy,
				Create = View.PathCreate
			};

			Labels = new StackPool<TextBlock>( )
			{
				Activate = View.LabelActivate,
				Deactivate = View.LabelDeactivate,
				Destroy = View.LabelDestroy,
				Create = View.LabelCreate
			};

			Titles = new StackPool<TextBlock>( )
			{
				Activate = View.TitleActivate,
				Deactivate = View.TitleDeactivate,
				Destroy = View.TitleDestroy,
				Create = View.TitleCreate
			};
		}

		static XamBulletGraph( )
		{
			OrientationProperty = DependencyProperty.Register( OrientationPropertyName, typeof( LinearScaleOrientation ),
				typeof( XamBulletGraph ), new PropertyMetadata( 
					LinearScaleOrientation.Horizontal,
					( o, e ) =>
					{
						( ( XamBulletGraph )o ).OnPropertyChanged( OrientationPropertyName, e.OldValue, e.NewValue );
					} ) );

			RangesProperty = DependencyProperty.Register( RangesPropertyName, typeof( LinearGraphRangeCollection ),
				typeof( XamBulletGraph ), new PropertyMetadata( (LinearGraphRangeCollection)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( RangesPropertyName, e.OldValue, e.NewValue );
				} ) );

			RangeBrushesProperty = DependencyProperty.Register( RangeBrushesPropertyName, typeof( BrushCollection ),
				typeof( XamBulletGraph ), new PropertyMetadata( (BrushCollection)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( RangeBrushesPropertyName, e.OldValue, e.NewValue );
				} ) );

			RangeOutlinesProperty = DependencyProperty.Register( RangeOutlinesPropertyName, typeof( BrushCollection ),
				typeof( XamBulletGraph ), new PropertyMetadata( (BrushCollection)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( RangeOutlinesPropertyName, e.OldValue, e.NewValue );
				} ) );

			MinimumValueProperty = DependencyProperty.Register( MinimumValuePropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MinimumValuePropertyName, e.OldValue, e.NewValue );
				} ) );

			MaximumValueProperty = DependencyProperty.Register( MaximumValuePropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 100d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MaximumValuePropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueProperty = DependencyProperty.Register( TargetValuePropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( double.NaN, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValuePropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueNameProperty = DependencyProperty.Register( TargetValueNamePropertyName, typeof( string ),
				typeof( XamBulletGraph ), new PropertyMetadata( (string)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueNamePropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueProperty = DependencyProperty.Register( ValuePropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( double.NaN, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValuePropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueNameProperty = DependencyProperty.Register( ValueNamePropertyName, typeof( string ),
				typeof( XamBulletGraph ), new PropertyMetadata( (string)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValueNamePropertyName, e.OldValue, e.NewValue );
				} ) );

			RangeInnerExtentProperty = DependencyProperty.Register( RangeInnerExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.2d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( RangeInnerExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			RangeOuterExtentProperty = DependencyProperty.Register( RangeOuterExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.95d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( RangeOuterExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueInnerExtentProperty = DependencyProperty.Register( ValueInnerExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.5d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValueInnerExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueOuterExtentProperty = DependencyProperty.Register( ValueOuterExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.65d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValueOuterExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			IntervalProperty = DependencyProperty.Register( IntervalPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( double.NaN, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( IntervalPropertyName, e.OldValue, e.NewValue );
				} ) );

			TicksPostInitialProperty = DependencyProperty.Register( TicksPostInitialPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TicksPostInitialPropertyName, e.OldValue, e.NewValue );
				} ) );

			TicksPreTerminalProperty = DependencyProperty.Register( TicksPreTerminalPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TicksPreTerminalPropertyName, e.OldValue, e.NewValue );
				} ) );

			LabelIntervalProperty = DependencyProperty.Register( LabelIntervalPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( double.NaN, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( LabelIntervalPropertyName, e.OldValue, e.NewValue );
				} ) );

			LabelExtentProperty = DependencyProperty.Register( LabelExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( defaultLabelExtent, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( LabelExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			LabelsPostInitialProperty = DependencyProperty.Register( LabelsPostInitialPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( LabelsPostInitialPropertyName, e.OldValue, e.NewValue );
				} ) );

			LabelsPreTerminalProperty = DependencyProperty.Register( LabelsPreTerminalPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( LabelsPreTerminalPropertyName, e.OldValue, e.NewValue );
				} ) );

			MinorTickCountProperty = DependencyProperty.Register( MinorTickCountPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 3d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MinorTickCountPropertyName, e.OldValue, e.NewValue );
				} ) );

			TickStartExtentProperty = DependencyProperty.Register( TickStartExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( tickStartExtentValue, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TickStartExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			TickEndExtentProperty = DependencyProperty.Register( TickEndExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.2d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TickEndExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			TickStrokeThicknessProperty = DependencyProperty.Register( TickStrokeThicknessPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 2d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TickStrokeThicknessPropertyName, e.OldValue, e.NewValue );
				} ) );

			TickBrushProperty = DependencyProperty.Register( TickBrushPropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TickBrushPropertyName, e.OldValue, e.NewValue );
				} ) );

			FontBrushProperty = DependencyProperty.Register( FontBrushPropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( FontBrushPropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueBrushProperty = DependencyProperty.Register( ValueBrushPropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValueBrushPropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueOutlineProperty = DependencyProperty.Register( ValueOutlinePropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValueOutlinePropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueStrokeThicknessProperty = DependencyProperty.Register( ValueStrokeThicknessPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 1d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValueStrokeThicknessPropertyName, e.OldValue, e.NewValue );
				} ) );

			MinorTickStartExtentProperty = DependencyProperty.Register( MinorTickStartExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.06d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MinorTickStartExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			MinorTickEndExtentProperty = DependencyProperty.Register( MinorTickEndExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.2d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MinorTickEndExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			MinorTickStrokeThicknessProperty = DependencyProperty.Register( MinorTickStrokeThicknessPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 1d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MinorTickStrokeThicknessPropertyName, e.OldValue, e.NewValue );
				} ) );

			MinorTickBrushProperty = DependencyProperty.Register( MinorTickBrushPropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MinorTickBrushPropertyName, e.OldValue, e.NewValue );
				} ) );

			IsScaleInvertedProperty = DependencyProperty.Register( IsScaleInvertedPropertyName, typeof( bool ),
				typeof( XamBulletGraph ), new PropertyMetadata( false, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( IsScaleInvertedPropertyName, e.OldValue, e.NewValue );
				} ) );

			BackingBrushProperty = DependencyProperty.Register( BackingBrushPropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( BackingBrushPropertyName, e.OldValue, e.NewValue );
				} ) );

			BackingOutlineProperty = DependencyProperty.Register( BackingOutlinePropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( BackingOutlinePropertyName, e.OldValue, e.NewValue );
				} ) );

			BackingStrokeThicknessProperty = DependencyProperty.Register( BackingStrokeThicknessPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 2d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( BackingStrokeThicknessPropertyName, e.OldValue, e.NewValue );
				} ) );

			BackingInnerExtentProperty = DependencyProperty.Register( BackingInnerExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( BackingInnerExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			BackingOuterExtentProperty = DependencyProperty.Register( BackingOuterExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 1d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( BackingOuterExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			ScaleStartExtentProperty = DependencyProperty.Register( ScaleStartExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.05d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ScaleStartExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			ScaleEndExtentProperty = DependencyProperty.Register( ScaleEndExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.95d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ScaleEndExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueBrushProperty = DependencyProperty.Register( TargetValueBrushPropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueBrushPropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueBreadthProperty = DependencyProperty.Register( TargetValueBreadthPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 3d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueBreadthPropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueInnerExtentProperty = DependencyProperty.Register( TargetValueInnerExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.3d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueInnerExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueOuterExtentProperty = DependencyProperty.Register( TargetValueOuterExtentPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0.85d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueOuterExtentPropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueOutlineProperty = DependencyProperty.Register( TargetValueOutlinePropertyName, typeof( Brush ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Brush)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueOutlinePropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueStrokeThicknessProperty = DependencyProperty.Register( TargetValueStrokeThicknessPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( 1d, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueStrokeThicknessPropertyName, e.OldValue, e.NewValue );
				} ) );

			MergeViewPortsProperty = DependencyProperty.Register( MergeViewPortsPropertyName, typeof( bool ),
				typeof( XamBulletGraph ), new PropertyMetadata( false,
				( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( MergeViewPortsPropertyName, e.OldValue, e.NewValue );
				} ) );

			LabelFormatProperty = DependencyProperty.Register( LabelFormatPropertyName, typeof( string ),
				typeof( XamBulletGraph ), new PropertyMetadata( (string)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( LabelFormatPropertyName, e.OldValue, e.NewValue );
				} ) );

			TitleProperty = DependencyProperty.Register( TitlePropertyName, typeof( string ),
				typeof( XamBulletGraph ), new PropertyMetadata( (string)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TitlePropertyName, e.OldValue, e.NewValue );
				} ) );

			SubtitleProperty = DependencyProperty.Register( SubtitlePropertyName, typeof( string ),
				typeof( XamBulletGraph ), new PropertyMetadata( (string)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( SubtitlePropertyName, e.OldValue, e.NewValue );
				} ) );

			TitlesPositionProperty = DependencyProperty.Register( TitlesPositionPropertyName, typeof( TitlesPosition ), 
				typeof( XamBulletGraph ), new PropertyMetadata( TitlesPosition.ScaleStart, (o,e) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TitlesPositionPropertyName, e.OldValue, e.NewValue );
				} ) );

			TitleStyleProperty = DependencyProperty.Register( TitleStylePropertyName, typeof( Style ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Style)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TitleStylePropertyName, e.OldValue, e.NewValue );
				} ) );

			SubtitleStyleProperty = DependencyProperty.Register( SubtitleStylePropertyName, typeof( Style ),
				typeof( XamBulletGraph ), new PropertyMetadata( (Style)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( SubtitleStylePropertyName, e.OldValue, e.NewValue );
				} ) );

			TitlesHorizontalRatioProperty = DependencyProperty.Register( TitlesHorizontalRatioPropertyName, typeof( double ),
				typeof( XamBulletGraph ), new PropertyMetadata( double.NaN, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TitlesHorizontalRatioPropertyName, e.OldValue, e.NewValue );
				} ) );

			TransitionDurationProperty = DependencyProperty.Register( TransitionDurationPropertyName, typeof( int ),
				typeof( XamBulletGraph ), new PropertyMetadata( 0, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TransitionDurationPropertyName, e.OldValue, e.NewValue );
				} ) );

			ShowToolTipTimeoutProperty = DependencyProperty.Register( ShowToolTipTimeoutPropertyName, typeof( int ),
				typeof( XamBulletGraph ), new PropertyMetadata( 500, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ShowToolTipTimeoutPropertyName, e.OldValue, e.NewValue );
				} ) );

			RangeToolTipProperty = DependencyProperty.Register( RangeToolTipPropertyName, typeof( object ),
				typeof( XamBulletGraph ), new PropertyMetadata( (object)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( RangeToolTipPropertyName, e.OldValue, e.NewValue );
				} ) );

			ValueToolTipProperty = DependencyProperty.Register( ValueToolTipPropertyName, typeof( object ),
				typeof( XamBulletGraph ), new PropertyMetadata( (object)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( ValueToolTipPropertyName, e.OldValue, e.NewValue );
				} ) );

			TargetValueToolTipProperty = DependencyProperty.Register( TargetValueToolTipPropertyName, typeof( object ),
				typeof( XamBulletGraph ), new PropertyMetadata( (object)null, ( o, e ) =>
				{
					( ( XamBulletGraph )o ).OnPropertyChanged( TargetValueToolTipPropertyName, e.OldValue, e.NewValue );
				} ) );

			Themes.ThemeManager.RegisterControl( typeof( XamBulletGraph ) );
		}

        protected BulletGraphFrame PreviousFrame
        {
            get;
            set;
        }

        protected BulletGraphFrame NextFrame
        {
            get;
            set;
        }

        protected BulletGraphFrame CurrentFrame
        {
            get;
            set;
        }

		protected LinearGraphScaler Scaler
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the orientation of the scale in a linear gauge.
		/// </summary>
		/// <remarks>
		/// The <see cref="Orientation"/> property defines the scale's orientation.
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultString( "horizontal" )]	
		public LinearScaleOrientation Orientation
		{
			get
			{
				return ( LinearScaleOrientation )this.GetValue( OrientationProperty );
			}
			set
			{
				this.SetValue( OrientationProperty, value );
			}
		}

		/// <summary>
		/// Gets the gauge's collection of ranges used to vary color over the course of the scale.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="Ranges"/> property determines the gauge's collection of ranges used to
		/// vary color over the course of the scale.
		/// <note type="note">
		/// To display a linear gauge showing color ranges, ensure that the ranges are added to the <see cref="Ranges"/>,
		/// specify a positive value for <see cref="MaximumValue"/> that is greater than <see cref="MinimumValue"/>, and specify 
		/// a positive value for <see cref="ScaleStartExtent"/> that is less than the value for <see cref="ScaleEndExtent"/>.
		/// </note>
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.SuppressWidgetMember]	
		public LinearGraphRangeCollection Ranges
		{
			get
			{
				return ( LinearGraphRangeCollection )this.GetValue( RangesProperty );
			}
			set
			{
				this.SetValue( RangesProperty, value );
			}
		}

		/// <summary>
		/// Gets the brush collection defining brushes that allow varying color over the course of the scale.
		/// </summary>
		/// <remarks>
		/// The <see cref="RangeBrushes"/> property defines brushes that allow varying color over the course of the scale.
		/// </remarks>
		[System.Runtime.CompilerServices.WFSuppressWidgetMember]
		public BrushCollection RangeBrushes
		{
			get
			{
				return ( BrushCollection )this.GetValue( RangeBrushesProperty );
			}
			set
			{
				this.SetValue( RangeBrushesProperty, value );
			}
		}

		/// <summary>
		/// The brush collection defining brushes that allow varying outline colors over the course of the scale.
		/// </summary>
		/// <remarks>
		/// The <see cref="RangeOutlines"/> property defines brushes that allow varying outline colors over the course of the scale.
		/// </remarks>
		[System.Runtime.CompilerServices.WFSuppressWidgetMember]
		public BrushCollection RangeOutlines
		{
			get
			{
				return ( BrushCollection )this.GetValue( RangeOutlinesProperty );
			}
			set
			{
				this.SetValue( RangeOutlinesProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the minimum value represented with the scale.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The <see cref="MinimumValue"/> property determines the minimum value represented with the scale.  The value of the
        /// <see cref="MinimumValue"/> is rendered semantically as if it is the visual start of the scale.  The value of the <see cref="MinimumValue"/> and 
        /// <see cref="MaximumValue"/> properties, the semantic length from <see cref="ScaleStartExtent"/> to 
        /// <see cref="ScaleEndExtent"/>, and the <see cref="Orientation"/> and <see cref="IsScaleInverted"/>, together determine the position of
		/// all components related to the scale: the background scale, the ranges, the ticks, the labels, and the markers.  
		/// The values of the <see cref="MinimumValue"/> and the <see cref="MaximumValue"/> properties correspond with proportional lengths along
        /// the axis <see cref="Orientation"/> and provide the foundation for all specific length calculations along this axis.
        /// </p>
        /// </remarks>
        public double MinimumValue
        {
            get
            {
                return (double)this.GetValue(XamBulletGraph.MinimumValueProperty);
            }
            set
            {
                this.SetValue(XamBulletGraph.MinimumValueProperty, value);
            }
        }

		[System.Runtime.CompilerServices.XamSuppressWidgetMember]
		public double ActualMinimumValue
		{
			get
			{
				return _actualMinimumValue;
			}
			internal set
			{
				_actualMinimumValue = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum value represented with the scale.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="MaximumValue"/> property determines the maximum value represented with the scale.  The value of the
		/// <see cref="MaximumValue"/> is rendered semantically as if it is the visual end of the scale.  The value of the <see cref="MinimumValue"/> and 
		/// <see cref="MaximumValue"/> properties, the semantic length from <see cref="ScaleStartExtent"/> to 
		/// <see cref="ScaleEndExtent"/>, and the <see cref="Orientation"/> and <see cref="IsScaleInverted"/>, together determine the position of
		/// all components related to the scale: the background scale, the ranges, the ticks, the labels, and the markers.  
		/// The values of the <see cref="MinimumValue"/> and the <see cref="MaximumValue"/> properties correspond with proportional lengths along
		/// the axis <see cref="Orientation"/> and provide the foundation for all specific length calculations along this axis.
		/// <note type="note">
		/// To display a linear gauge, ensure that the <see cref="MinimumValue"/>, <see cref="MaximumValue"/>, <see cref="ScaleStartExtent"/>, and
		/// <see cref="ScaleEndExtent"/> properties have been set with appropriate values, and a value for the <see cref="Value"/> property
		/// that lies between <see cref="MinimumValue"/> and <see cref="MaximumValue"/>.  The <see cref="MaximumValue"/> property must be set with a positive value that is
		/// greater than the <see cref="MinimumValue"/>, and the <see cref="ScaleStartExtent"/> must be set with a positive value that is less than
		/// the value for the <see cref="ScaleEndExtent"/> property.  
		/// </note>
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(100d)]
		public double MaximumValue
		{
			get
			{
				return ( double )this.GetValue( MaximumValueProperty );
			}
			set
			{
				this.SetValue( MaximumValueProperty, value );
			}
		}
		
		[System.Runtime.CompilerServices.XamSuppressWidgetMember]
		public double ActualMaximumValue
		{
			get
			{
				return _actualMaximumValue;
			}
			internal set
			{
				_actualMaximumValue = value;
			}
		}

		/// <summary>
		/// The target value represented by the bullet gauge.
		/// </summary>
		/// <remarks>
		/// The <see cref="TargetValue"/> property defines the value indicated by the marker of the bullet gauge.
		/// </remarks>
		public double TargetValue
		{
			get
			{
				return ( double )this.GetValue( TargetValueProperty );
			}
			set
			{
				this.SetValue( TargetValueProperty, value );
			}
		}

		[System.Runtime.CompilerServices.XamiOSSuppressWidgetMember]
		public string TargetValueName
		{
			get
			{
				return ( string )this.GetValue( TargetValueNameProperty );
			}
			set
			{
				this.SetValue( TargetValueNameProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the value represented with the bullet gauge.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The <see cref="Value"/> property determines the value represented with the bullet gauge.
		/// </p>
        /// </remarks>
        public double Value
        {
            get
            {
                return (double)this.GetValue(ValueProperty);
            }
            set
            {
                this.SetValue(ValueProperty, value);
            }
        }

		public string ValueName
		{
			get
			{
				return ( string )this.GetValue( ValueNameProperty );
			}
			set
			{
				this.SetValue( ValueNameProperty, value );
			}
		}
		
		/// <summary>
		/// Gets or sets the inner extent of the ranges used to vary value over the course of the scale.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="RangeInnerExtent"/> property determines the inner extent of the ranges as seen in
		/// the <see cref="Ranges"/> property and within the strokes of the backing shape.
		/// This value is specified as a fraction from 0.0 to 1.0 representing the inner point of the 
		/// ranges as a proportion of the overall viewport area.
		/// </p>
		/// </remarks>
		/// <seealso cref="RangeOuterExtent"/>
		/// <seealso cref="ValueInnerExtent"/>
		/// <seealso cref="ValueOuterExtent"/>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.2d)]
		public double RangeInnerExtent
		{
			get
			{
				return ( double )this.GetValue( RangeInnerExtentProperty );
			}
			set
			{
				this.SetValue( RangeInnerExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the outer extent of the ranges used to vary value over the course of the scale.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="RangeOuterExtent"/> property determines the outer extent of the ranges as seen in
		/// the <see cref="Ranges"/> property, within the strokes of the backing shape property, within the stroke of the target marker, and within the outline of the bullet needle.
		/// This value is specified as a fraction from 0.0 to 1.0 representing the outer point of the 
		/// ranges as a proportion of the overall viewport area.
		/// </p>
		/// </remarks>
		/// <seealso cref="RangeInnerExtent"/>
		/// <seealso cref="ValueInnerExtent"/>
		/// <seealso cref="ValueOuterExtent"/>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.95d)]
		public double RangeOuterExtent
		{
			get
			{
				return ( double )this.GetValue( RangeOuterExtentProperty );
			}
			set
			{
				this.SetValue( RangeOuterExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the inner extent of the value.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="ValueInnerExtent"/> property determines the inner extent of the value that is represented
		/// by the gauge with a filled bar.
		/// This value is specified as a fraction from 0.0 to 1.0 representing the inner point of the 
		/// value as a proportion of the overall viewport area.
		/// </p>
		/// </remarks>
		/// <seealso cref="RangeInnerExtent"/>
		/// <seealso cref="RangeOuterExtent"/>
		/// <seealso cref="ValueOuterExtent"/>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.5d)]
		public double ValueInnerExtent
		{
			get
			{
				return ( double )this.GetValue( ValueInnerExtentProperty );
			}
			set
			{
				this.SetValue( ValueInnerExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the outer extent of the value.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="ValueOuterExtent"/> property determines the outer extent of the bar representing
		/// the value.  This property is similar to <see cref="ValueInnerExtent"/> property.
		/// This value is specified as a fraction from 0.0 to 1.0 representing the outer point of the 
		/// value as a proportion of the overall viewport area.
		/// </p>
		/// </remarks>
		/// <seealso cref="RangeInnerExtent"/>
		/// <seealso cref="RangeOuterExtent"/>
		/// <seealso cref="ValueInnerExtent"/>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.65d)]
		public double ValueOuterExtent
		{
			get
			{
				return ( double )this.GetValue( ValueOuterExtentProperty );
			}
			set
			{
				this.SetValue( ValueOuterExtentProperty, value );
			}
		}

        /// <summary>
        /// The default number of semantic interval lengths between major ticks, minor ticks, and corresponding labels along the scale.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The <see cref="Interval"/> property determines the default number of semantic interval lenghts between the major ticks, the minor ticks, and the labels drawn along the scale.
        /// </p>
        /// <p class="note">
        /// If the <see cref="Interval"/> for this property remains unspecified, a default interval of 10% of the entire
        /// scale length from <see cref="MinimumValue"/> to <see cref="MaximumValue"/> will be used.
        /// </p>
        /// <p class="note">
        /// Specifying a value of 0 for this <see cref="Interval"/> property will use a single interval spanning the entire scale length.
        /// </p>
        /// </remarks>
		[System.Runtime.CompilerServices.XamiOSTreatAsFloat]
        public double Interval
        {
            get
            {
                return (double)this.GetValue(XamBulletGraph.IntervalProperty);
            }
            set
            {
                this.SetValue(XamBulletGraph.IntervalProperty, value);
            }
        }

		/// <summary>
		/// The semantic in initial ticks and corresponding labels to avoid.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TicksPostInitial"/> property determines the semantic initial length to avoid drawing major ticks
		/// and corresponding labels.
		/// </p>
		/// </remarks>
		public double TicksPostInitial
		{
			get
			{
				return ( double )this.GetValue( TicksPostInitialProperty );
			}
			set
			{
				this.SetValue( TicksPostInitialProperty, value );
			}
		}

		/// <summary>
		/// The semantic terminal length from which to avoid drawing ticks and corresponding labels.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TicksPreTerminal"/> property determines the semantic terminal length to avoid drawing major ticks
		/// and corresponding labels.
		/// </p>
		/// </remarks>
		public double TicksPreTerminal
		{
			get
			{
				return ( double )this.GetValue( TicksPreTerminalProperty );
			}
			set
			{
				this.SetValue( TicksPreTerminalProperty, value );
			}
		}

        /// <summary>
        /// The semantic interval length between the labels.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The <see cref="LabelInterval"/> property determines the discrete semantic interval length between the labels along
		/// the scale.  In situations when labels become too crowded or otherwise visually undesirable, the label interval can be set to 
		/// a larger value than the tick interval to increase the distance between labels along the scale.
        /// </p>
        /// <p class="note">
        /// If the <see cref="LabelInterval"/> for this property remains unspecified, the value of the <see cref="Interval"/> property will be used.
        /// </p>
		/// <p class="note">
		/// Specifying a value of 0 for <see cref="LabelInterval"/> will use a single label interval spanning the entire scale length.
		/// </p>
        /// </remarks>
        public double LabelInterval
        {
            get
            {
                return (double)this.GetValue(LabelIntervalProperty);
            }
            set
            {
                this.SetValue(LabelIntervalProperty, value);
            }
        }

		/// <summary>
		/// The extent that the label should occupy in relation to the viewport.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="LabelExtent"/> property determines the normalized proportion of the viewport extent occupied by the scale label.
		/// </p>
		/// </remarks>
		public double LabelExtent
		{
			get
			{
				return ( double )this.GetValue( LabelExtentProperty );
			}
			set
			{
				this.SetValue( LabelExtentProperty, value );
			}
		}

		/// <summary>
		/// The semantic interval length of the initial labels to avoid.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="LabelsPostInitial"/> property determines the semantic initial length to avoid drawing labels.
		/// </p>
		/// </remarks>
		public double LabelsPostInitial
		{
			get
			{
				return ( double )this.GetValue( LabelsPostInitialProperty );
			}
			set
			{
				this.SetValue( LabelsPostInitialProperty, value );
			}
		}

		/// <summary>
		/// The semantic interval length from which to avoid drawing labels.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="LabelsPreTerminal"/> property determines the semantic terminal length to avoid drawing labels.
		/// </p>
		/// </remarks>
		public double LabelsPreTerminal
		{
			get
			{
				return ( double )this.GetValue( LabelsPreTerminalProperty );
			}
			set
			{
				this.SetValue( LabelsPreTerminalProperty, value );
			}
		}

		/// <summary>
		/// The number of minor ticks to draw between major ticks.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="MinorTickCount"/> property determines the number of minor ticks to draw between major ticks along the scale.
		/// The minor ticks are spaced evenly within each <see cref="Interval"/>.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.XamiOSSuppressWidgetMember]
		[System.Runtime.CompilerServices.WidgetDefaultNumber(3d)]
		public double MinorTickCount
		{
			get
			{
				return ( double )this.GetValue( MinorTickCountProperty );
			}
			set
			{
				this.SetValue( MinorTickCountProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the starting extent of the tick marks as a proportion of the view port extent along the axis defined by <see cref="Orientation"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TickStartExtent"/> property determines the starting extent of the tick marks as a proportion of the view port extent along
		/// the axis defined by <see cref="Orientation"/>.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(tickStartExtentValue)]
		public double TickStartExtent
		{
			get
			{
				return ( double )this.GetValue( TickStartExtentProperty );
			}
			set
			{
				this.SetValue( TickStartExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the extent of the tick marks as a proportion of the view port extent along the axis defined by <see cref="Orientation"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TickEndExtent"/> property determines the normal bounded extent of the tick marks as a proportion of
		/// the view port extent.  The viewport extent should not be confused with gauge control's extent.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.2d)]
		public double TickEndExtent
		{
			get
			{
				return ( double )this.GetValue( TickEndExtentProperty );
			}
			set
			{
				this.SetValue( TickEndExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the stroke thickness of the ticks.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TickStrokeThickness"/> property determines the stroke thickness of the major ticks located on the scale.  By default, the thickness for all ticks is 2.0.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.JAVASuppressWidgetMember]
		[System.Runtime.CompilerServices.WidgetDefaultNumber(2d)]
		public double TickStrokeThickness
		{
			get
			{
				return ( double )this.GetValue( TickStrokeThicknessProperty );
			}
			set
			{
				this.SetValue( TickStrokeThicknessProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the brush used to draw and/or fill tick marks.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The <see cref="TickBrush"/> property determines the brush used to draw and/or fill tick marks.
		/// </p>
        /// </remarks>
		public Brush TickBrush
		{
			get
			{
				return ( Brush )this.GetValue( TickBrushProperty );
			}
			set
			{
				this.SetValue( TickBrushProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the brush used to define the font color of labels.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The <see cref="FontBrush"/> property determines the brush used to define the font color of labels.
		/// </p>
        /// </remarks>
		public Brush FontBrush
		{
			get
			{
				return ( Brush )this.GetValue( FontBrushProperty );
			}
			set
			{
				this.SetValue( FontBrushProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the brush used to draw and/or fill value.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The <see cref="ValueBrush"/> property determines the brush used to draw and/or fill value.
		/// </p>
        /// </remarks>
		public Brush ValueBrush
		{
			get
			{
				return ( Brush )this.GetValue( ValueBrushProperty );
			}
			set
			{
				this.SetValue( ValueBrushProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the Brush used to draw and/or fill the value outline.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The <see cref="ValueOutline"/> property determines the Brush used to draw the outline of the value bar.
		/// </p>
        /// </remarks>
		public Brush ValueOutline
		{
			get
			{
				return ( Brush )this.GetValue( ValueOutlineProperty );
			}
			set
			{
				this.SetValue( ValueOutlineProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the thickness of the stroke used to draw the value outline.  By default, the thickness is 1.0.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="ValueStrokeThickness"/> property determines the thickness of the stroke used to draw the value outline.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.JAVASuppressWidgetMember]
		[System.Runtime.CompilerServices.WidgetDefaultNumber(1d)]
		public double ValueStrokeThickness
		{
			get
			{
				return ( double )this.GetValue( ValueStrokeThicknessProperty );
			}
			set
			{
				this.SetValue( ValueStrokeThicknessProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the starting extent of the minor tick marks.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="MinorTickStartExtent"/> property determines the starting extent of the minor tick marks
		/// as a proportion of the view port extent.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.06d)]
		public double MinorTickStartExtent
		{
			get
			{
				return ( double )this.GetValue( MinorTickStartExtentProperty );
			}
			set
			{
				this.SetValue( MinorTickStartExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the ending extent of the minor tick marks as a proportion of the view port extent.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="MinorTickEndExtent"/> property determines the ending extent of the minor tick marks as a
		/// proportion of the view port extent.  The viewport extent should not be confused with gauge control's extent.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.2d)]
		public double MinorTickEndExtent
		{
			get
			{
				return ( double )this.GetValue( MinorTickEndExtentProperty );
			}
			set
			{
				this.SetValue( MinorTickEndExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the stroke thickness of the minor ticks.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="MinorTickStrokeThickness"/> property determines the stroke thickness of the minor ticks located on the scale.  By default, the thickness for all minor ticks is 1.0.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(1d)]
		[System.Runtime.CompilerServices.JAVASuppressWidgetMember]
		public double MinorTickStrokeThickness
		{
			get
			{
				return ( double )this.GetValue( MinorTickStrokeThicknessProperty );
			}
			set
			{
				this.SetValue( MinorTickStrokeThicknessProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the brush used to draw and/or fill the minor tick marks.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The <see cref="MinorTickBrush"/> property determines the brush used to draw and/or fill the minor tick marks.
		/// </p>
        /// </remarks>
		public Brush MinorTickBrush
		{
			get
			{
				return ( Brush )this.GetValue( MinorTickBrushProperty );
			}
			set
			{
				this.SetValue( MinorTickBrushProperty, value );
			}
		}


		/// <summary>
		/// Determines whether the scale's direction of its range between values is inverted.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="IsScaleInverted"/> property determines whether the scale's direction of its range between values is inverted.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultBoolean(false)]
		public bool IsScaleInverted
		{
			get
			{
				return ( bool )this.GetValue( IsScaleInvertedProperty );
			}
			set
			{
				this.SetValue( IsScaleInvertedProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the brush that is used to color the background scale.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The <see cref="BackingBrush"/> property determines the brush that is used to fill the background scale.
		/// </p>
        /// </remarks>
		public Brush BackingBrush
		{
			get
			{
				return ( Brush )this.GetValue( BackingBrushProperty );
			}
			set
			{
				this.SetValue( BackingBrushProperty, value );
			}
		}

        /// <summary>
        /// Gets or sets the brush that is used to draw the background scale's outline.
        /// </summary>
        /// <remarks>
		/// <p class="body">
		/// The <see cref="BackingOutline"/> property determines the brush that is used to draw the
		/// background scale's outline.
		/// </p>
        /// </remarks>
		public Brush BackingOutline
		{
			get
			{
				return ( Brush )this.GetValue( BackingOutlineProperty );
			}
			set
			{
				this.SetValue( BackingOutlineProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the stroke thickness of the background scale.  By default, the thickness is 2.0.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="BackingStrokeThickness"/> property determines the backing's stroke thickness.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(2d)]
		[System.Runtime.CompilerServices.JAVASuppressWidgetMember]
		public double BackingStrokeThickness
		{
			get
			{
				return ( double )this.GetValue( BackingStrokeThicknessProperty );
			}
			set
			{
				this.SetValue( BackingStrokeThicknessProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the inner extent of the background scale.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="BackingInnerExtent"/> property determines the inner extent of the background scale as a fraction
		/// of the overall viewport extent.
		/// </p>
		/// </remarks>
		public double BackingInnerExtent
		{
			get
			{
				return ( double )this.GetValue( BackingInnerExtentProperty );
			}
			set
			{
				this.SetValue( BackingInnerExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the outer extent of the background scale.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="BackingOuterExtent"/> property determines the outer extent of the background scale as a fraction
		/// of the overall viewport extent.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(1d)]
		public double BackingOuterExtent
		{
			get
			{
				return ( double )this.GetValue( BackingOuterExtentProperty );
			}
			set
			{
				this.SetValue( BackingOuterExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the start value on the scale measured as a fraction of the extent available for this scale.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="ScaleStartExtent"/> property determines the start value of the scale measured as a fraction of the extent available.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.05d)]
		public double ScaleStartExtent
		{
			get
			{
				return ( double )this.GetValue( ScaleStartExtentProperty );
			}
			set
			{
				this.SetValue( ScaleStartExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the end value on the scale measured as a fraction of the extent available for this scale .
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="ScaleEndExtent"/> property determines the end value of the scale measured as a fraction of the extent available.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.95d)]
		public double ScaleEndExtent
		{
			get
			{
				return ( double )this.GetValue( ScaleEndExtentProperty );
			}
			set
			{
				this.SetValue( ScaleEndExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the brush that is used to color the target marker.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TargetValueBrush"/> property determines the brush that is used fill the area occupied by the target marker.
		/// </p>
		/// </remarks>
		public Brush TargetValueBrush
		{
			get
			{
				return ( Brush )this.GetValue( TargetValueBrushProperty );
			}
			set
			{
				this.SetValue( TargetValueBrushProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the breadth of the target marker.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TargetValueBreadth"/> property determines the breadth of the target marker along the scale,
		/// centered on the <see cref="TargetValue"/>.
		/// </p>
		/// <p class="note">
		/// By default the target marker breadth is 3.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.JAVASuppressWidgetMember]
		[System.Runtime.CompilerServices.WidgetDefaultNumber(3d)]
		public double TargetValueBreadth
		{
			get
			{
				return ( double )this.GetValue( TargetValueBreadthProperty );
			}
			set
			{
				this.SetValue( TargetValueBreadthProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the inner extent used to render the target marker.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TargetValueInnerExtent"/> property determines the inner extent used to render the target marker which is
		/// a recangular indicator parallel with the scale. Extent values are expressed as a fraction
		/// of the viewport, in range 0.0-1.0, along the scale region rather than the marker breadth (see 
		/// <see cref="TargetValueBreadthProperty"/>). 
		/// </p>
		/// <p class="note">
		/// The extents are defined by the <see cref="TargetValueInnerExtent"/> and <see cref="TargetValueOuterExtent"/>
		/// properties.  The default value for <see cref="TargetValueInnerExtent"/> is 0.3 and the default value for
		/// <see cref="TargetValueOuterExtent"/> is 0.85.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.3d)]
		public double TargetValueInnerExtent
		{
			get
			{
				return ( double )this.GetValue( TargetValueInnerExtentProperty );
			}
			set
			{
				this.SetValue( TargetValueInnerExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the outer extent used to render the target marker.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TargetValueOuterExtent"/> property determines the outer extent used to render
		/// the target marker.
		/// </p>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumber(0.85d)]
		public double TargetValueOuterExtent
		{
			get
			{
				return ( double )this.GetValue( TargetValueOuterExtentProperty );
			}
			set
			{
				this.SetValue( TargetValueOuterExtentProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the brush to be used to outline the target marker.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="TargetValueOutline"/> property determines the brush to be used to outline the target marker.
		/// </p>
		/// </remarks>
		public Brush TargetValueOutline
		{
			get
			{
				return ( Brush )this.GetValue( TargetValueOutlineProperty );
			}
			set
			{
				this.SetValue( TargetValueOutlineProperty, value );
			}
		}

		/// <summary>
		/// Gets or sets the stroke width used to draw the outline of the target marker. By default, the thickness is 1.0.
		/// </summary>
		[System.Runtime.CompilerServices.JAVASuppressWidgetMember]
		[System.Runtime.CompilerServices.WidgetDefaultNumber(1d)]
		public double TargetValueStrokeThickness
		{
			get
			{
				return ( double )this.GetValue( TargetValueStrokeThicknessProperty );
			}
			set
			{
				this.SetValue( TargetValueStrokeThicknessProperty, value );
			}
		}

		private bool MergeViewPorts
		{
			get
			{
				return ( bool )this.GetValue( MergeViewPortsProperty );
			}
			set
			{
				this.SetValue( MergeViewPortsProperty, value );
			}
		}

		public string LabelFormat
		{
			get
			{
				return ( string )this.GetValue( LabelFormatProperty );
			}
			set
			{
				this.SetValue( LabelFormatProperty, value );
			}
		}

		public string Title
		{
			get
			{
				return ( string )this.GetValue( TitleProperty );
			}
			set
			{
				this.SetValue( TitleProperty, value );
			}
		}

		public string Subtitle
		{
			get
			{
				return ( string )this.GetValue( SubtitleProperty );
			}
			set
			{
				this.SetValue( SubtitleProperty, value );
			}
		}

		public TitlesPosition TitlesPosition
		{
			get
			{
				return ( TitlesPosition )this.GetValue( TitlesPositionProperty );
			}
			set
			{
				this.SetValue( TitlesPositionProperty, value );
			}
		}

		public Style TitleStyle
		{
			get
			{
				return ( Style )this.GetValue( TitleStyleProperty );
			}
			set
			{
				this.SetValue( TitleStyleProperty, value );
			}
		}

		public Style SubtitleStyle
		{
			get
			{
				return ( Style )this.GetValue( SubtitleStyleProperty );
			}
			set
			{
				this.SetValue( SubtitleStyleProperty, value );
			}
		}

		public double TitlesHorizontalRatio
		{
			get
			{
				return ( double )this.GetValue( TitlesHorizontalRatioProperty );
			}
			set
			{
				this.SetValue( TitlesHorizontalRatioProperty, value );
			}
		}

        /// <summary>
        /// The time, in milliseconds, to represent fluid transitions in the gauge.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The <see cref="TransitionDuration"/> property determines the duration, in milliseconds, of fluid transitions such as when
        /// rendering incremental changes in the gauge's value.
        /// </p>
		/// <p class="note">
		/// Specifying a value of 0 for <see cref="TransitionDuration"/> will disable transitions.
		/// </p>
        /// </remarks>
		public int TransitionDuration
		{
			get
			{
				return ( int )this.GetValue( TransitionDurationProperty );
			}
			set
			{
				this.SetValue( TransitionDurationProperty, value );
			}
		}

		[System.Runtime.CompilerServices.XamiOSSuppressWidgetMember]
		public int ShowToolTipTimeout
		{
			get
			{
				return ( int )this.GetValue( ShowToolTipTimeoutProperty );
			}
			set
			{
				this.SetValue( ShowToolTipTimeoutProperty, value );
			}
		}

		public StringFormatter RangeToolTipFormatter
		{
			get;
			internal set;
		}

		public StringFormatter ValueToolTipFormatter
		{
			get;
			internal set;
		}

		public StringFormatter TargetValueToolTipFormatter
		{
			get;
			internal set;
		}

		[TypeConverter( typeof( ObjectConverter ) )]
		public object RangeToolTip
		{
			get
			{
				return ( object )this.GetValue( RangeToolTipProperty );
			}
			set
			{
				this.SetValue( RangeToolTipProperty, value );
			}
		}

		[TypeConverter( typeof( ObjectConverter ) )]
		public object ValueToolTip
		{
			get
			{
				return ( object )this.GetValue( ValueToolTipProperty );
			}
			set
			{
				this.SetValue( ValueToolTipProperty, value );
			}
		}

		[TypeConverter( typeof( ObjectConverter ) )]
		public object TargetValueToolTip
		{
			get
			{
				return ( object )this.GetValue( TargetValueToolTipProperty );
			}
			set
			{
				this.SetValue( TargetValueToolTipProperty, value );
			}
		}

		[System.Runtime.CompilerServices.XamiOSSuppressWidgetMember]
		public bool ShowToolTip
		{
			get;
			set;
		}

		internal StackPool<Path> Ticks
		{
			get;
			set;
		}

		internal StackPool<Path> MinorTicks
		{
			get;
			set;
		}

		internal StackPool<TextBlock> Labels
		{
			get;
			set;
		}

		internal StackPool<TextBlock> Titles
		{
			get;
			set;
		}

		internal StackPool<Path> RangeShapes
		{
			get;
			set;
		}

		public double GetValueForPoint( Point point )
		{
			// The point is first mapped into drawing canvas coordinates, which is the space the
			// scaler works in.
			GeneralTransform ct = this.TransformToVisual( View.DrawingCanvas );
			point = ct.Transform( point );

			double other = 0d;
			double thisDim = point.X;

			if ( Orientation == LinearScaleOrientation.Vertical )
			{
				other = point.Y;
				thisDim = Viewport.Height;
			}

			// In vertical layout the scale runs upward, so the distance is measured from the
			// bottom of the viewport. That distance is then converted back to a data value.
			return Scaler.Unscale( thisDim - other );
		}

		public BulletGraphVisualData ExportVisualData( )
		{
			BulletGraphVisualData visualData = new BulletGraphVisualData( );
			visualData.Viewport = this.Viewport;
			visualData.ScaleLabels = new LinearGraphScaleLabelVisualDataList( );
			visualData.ScaleTickmarks = new LinearGraphScaleTickmarkVisualDataList( );
			visualData.Ranges = new LinearGraphRangeVisualDataList( );

			visualData.Value = new ValueVisualData( )
			{
				Value = this.Value,
			};

			visualData.TargetValue = new BulletGraphTargetValueVisualData( )
			{
				Value = this.TargetValue,
			};

			View.ExportViewShapes( visualData );

			ToolTipInfo tooltipInfo = View.GetToolTipInfo( );
			// The tooltip type string selects which exported item is attached. Any type other than
			// "range" or "value" maps to the target value.
			if ( tooltipInfo != null )
			{
				ToolTipItemVisualData tooltipItem;

				switch ( tooltipInfo.Type )
				{
					case "range":
						tooltipItem = visualData.Ranges[ tooltipInfo.Index ];
						break;
					case "value":
						tooltipItem = visualData.Value;
						break;
					default:
						tooltipItem = visualData.TargetValue;
						break;
				}
				visualData.ToolTip = new LinearGraphToolTipVisualData( )
				{
					Item = tooltipItem,
					ItemBrush = AppearanceHelper.FromBrush( tooltipInfo.DataContext.Brush ),
					Outline = AppearanceHelper.FromBrush( tooltipInfo.DataContext.Outline ),
					Thickness = tooltipInfo.DataContext.Thickness
				};
			}

			return visualData;
		}

		/// <summary>
		/// Called before the <see cref="XamBulletGraph.Template"/> is applied to the element.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate( );

			View.OnTemplateProvided( n => this.GetTemplateChild( n ) );
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if ( ShowToolTip )
			{
				Point point = View.PointToClient( e );
				ShowTooltips( point, e );
			}
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			// A point far outside the control hits no shape, so this call ends in HideTooltip.
			ShowTooltips( new Point( -10000, -10000 ), e );
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			// This applies before the template is applied. Infinite available space is reported as
			// zero so layout never receives an infinite desired size.
			if ( View.LayoutRoot == null )
				return new Size( double.IsPositiveInfinity(availableSize.Width) ? 0 : availableSize.Width,
					double.IsPositiveInfinity( availableSize.Height ) ? 0 : availableSize.Height );

			_labelsSize = MeasureLabels();
			double titlesAvailableWidth = availableSize.Width;

			if ( Orientation == LinearScaleOrientation.Horizontal )	
			{
				if ( !double.IsNaN( TitlesHorizontalRatio ) )
				{
					// TitlesHorizontalRatio r is the share of the width given to titles, with
					// labels taking 1 - r. For example, labels 300 wide and r = 0.25 give 300 /
					// 0.75 * 0.25 = 100 for titles. r is rounded to two decimals here and in
					// ArrangeOverride so both passes agree.
					titlesAvailableWidth = _labelsSize.Width / ( 1 - Math.Round( TitlesHorizontalRatio, 2 ) ) * Math.Round( TitlesHorizontalRatio, 2 );
				}
				else
				{
					titlesAvailableWidth -= _labelsSize.Width;
					if ( titlesAvailableWidth < 0 )
						titlesAvailableWidth = 0;
				}
			}

			_titlesSize = MeasureTitles( new Size( titlesAvailableWidth, availableSize.Height ) );

			Size labelsSize = _labelsSize;
			Size titlesSize = _titlesSize;

			double width = 0;
			double height = 0;

			if ( Orientation == LinearScaleOrientation.Horizontal )	
			{
				width = labelsSize.Width + titlesSize.Width;
				// The horizontal height reserves three label heights, or the titles height if
				// larger.
				height = Math.Max( labelsSize.Height * 3, titlesSize.Height );
			}
			else	
			{
				width = Math.Max( labelsSize.Width * 2, titlesSize.Width );
				// The vertical width reserves twice the widest label, or the titles width if
				// larger.
				height = labelsSize.Height + titlesSize.Height;
			}


			if ( View.RootCanvas != View.LayoutRoot )
				View.RootCanvas.Measure( availableSize );
			View.LayoutRoot.Measure( availableSize );

			width += View.LayoutRoot.DesiredSize.Width;
			height += View.LayoutRoot.DesiredSize.Height;

			// The result never exceeds the available size. The part left after the template root's
			// own size is remembered as the drawing size for ArrangeOverride.
			Size result = new Size( Math.Min( width, availableSize.Width ), Math.Min( height, availableSize.Height) );
			_drawingSize = new Size( 
				Math.Max( 0, result.Width - View.LayoutRoot.DesiredSize.Width ), 
				Math.Max( 0, result.Height - View.LayoutRoot.DesiredSize.Height ) );

			return result;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			Size size = base.ArrangeOverride( finalSize );
			// A zero-sized arrange leaves the current drawing untouched.
			if ( size.Width == 0 || size.Height == 0 )
				return size;

			// The larger of the arranged space and the measured drawing size is used, so a tighter
			// arrange does not shrink the drawing below what measure computed.
			double availableWidth = Math.Max( size.Width - View.LayoutRoot.DesiredSize.Width, _drawingSize.Width );
			double availableHeight = Math.Max( size.Height - View.LayoutRoot.DesiredSize.Height, _drawingSize.Height );

			double titlesWidth = _titlesSize.Width;
			if ( titlesWidth > 0 )
			{
				if ( Orientation == LinearScaleOrientation.Horizontal )
				{
					if ( !double.IsNaN( TitlesHorizontalRatio ) )
					{
						titlesWidth = availableWidth * Math.Round( TitlesHorizontalRatio, 2 );
					}
					else
					{
						// Without a ratio, the titles give way to the labels and are clamped at
						// zero.
						if ( titlesWidth + _labelsSize.Width > availableWidth )
							titlesWidth = availableWidth - _labelsSize.Width;

						if ( titlesWidth < 0 )
							titlesWidth = 0;
					}
				}
				else
				{
					// Vertical titles span the full width because they are stacked above or below
					// the scale.
					titlesWidth = availableWidth;
				}
			}

			Size TotalAvailableSize = new Size( availableWidth, availableHeight );

			this.BackingViewport = new Rect( 0, 0, TotalAvailableSize.Width, TotalAvailableSize.Height );

			// we want the backing to fill the entire size of the control
			// then we want to attend to our scale viewport, within the
			// backing... we want that to account for the labels and titles
			double backingTitlesWidth = 0;
			double backingTitlesHeight = 0;
			if ( Orientation == LinearScaleOrientation.Horizontal )
			{
				backingTitlesWidth = titlesWidth;
			}
			else
			{
				backingTitlesHeight = _titlesSize.Height;
			}

			// The titles are subtracted only when they fit. Otherwise the drawing keeps the full
			// size.
			double drawingWidth = ( TotalAvailableSize.Width >= backingTitlesWidth ? 
				TotalAvailableSize.Width - backingTitlesWidth : TotalAvailableSize.Width );

			double drawingHeight = ( TotalAvailableSize.Height >= backingTitlesHeight ?
				TotalAvailableSize.Height - backingTitlesHeight : TotalAvailableSize.Height );

			Viewport = new Rect( 0, 0, drawingWidth, drawingHeight );
			_titlesSize = new Size( titlesWidth, _titlesSize.Height );

			View.TitlesPanel.Width = _titlesSize.Width;
			View.TitlesPanel.Height = _titlesSize.Height;

			// compare the rough/close dimension measured
			// to see if we need to use it.
			if ( _lastSize.Width != finalSize.Width || _lastSize.Height != finalSize.Height )
				IsDirty = true;

			_lastSize = finalSize;

			ArrangeGauge();

			return size;
		}

		private Size MeasureTitles( Size availableSize )
		{
			int count = 0;
			if ( Title != null )
				count++;

			if ( Subtitle != null )
				count++;

			if ( count == 0 )
				return new Size( 0, 0 );

			double availableWidth = availableSize.Width;
			double availableHeight = availableSize.Height;

			Size[] labelSizes = new Size[count];

			int index = 0;
			if ( Title != null )
			{
				TextBlock title = new TextBlock( ) { Text = Title, };
				if ( TitleStyle != null )
					title.Style = TitleStyle;

				Size labelSize = new Size( availableWidth, availableHeight );
				Size result = View.GetLabelSize( title, labelSize );
				labelSizes[index] = result;
				availableHeight -= result.Height;
				index++;
			}
			if ( Subtitle != null )
			{
				TextBlock subtitle = new TextBlock( ) { Text = Subtitle, };
				if ( SubtitleStyle != null )
					subtitle.Style = SubtitleStyle;

				Size labelSize = new Size( availableWidth, availableHeight );
				labelSizes[index] = View.GetLabelSize( subtitle, labelSize );
			}

			double maxWidth = 0;
			double totalHeight = 0;
			for ( int index2 = 0; index2 < labelSizes.Length; index2++ )
			{
				Size labelSize = labelSizes[index2];
				totalHeight += labelSize.Height;
				maxWidth = Math.Max( maxWidth, labelSize.Width );
			}

			return new Size( maxWidth, totalHeight );
		}

		private void RenderTitles( LinearGraphFrame frame )
		{
			StackPool<TextBlock> pool = this.Titles;
			pool.DeferDisactivate = true;

			int index;
			for ( index = 0; index < _displayedTitles.Count; index++ )
				pool.Push( _displayedTitles[index] );
			_displayedTitles.Clear( );

			if ( Title != null )
			{
				TextBlock title = pool.Pop( );
				_displayedTitles.Add( title );
				title.Text = this.Title;

				if ( TitleStyle != null )
				{
					// Clearing the style first forces a pooled TextBlock to apply the style again,
					// even when it already holds the same instance.
					title.Style = null;
					title.Style = TitleStyle;
				}
			}

			if ( Subtitle != null )
			{
				TextBlock subtitle = pool.Pop( );
				_displayedTitles.Add( subtitle );
				subtitle.Text = this.Subtitle;

				if ( SubtitleStyle != null )
				{
					subtitle.Style = null;
					subtitle.Style = SubtitleStyle;
				}
			}

			if ( Orientation == LinearScaleOrientation.Horizontal )
			{
				// Inversion swaps which end of the scale counts as start. With
				// TitlesPosition.ScaleStart and no inversion, the titles sit on the left and the
				// drawing shifts right by the titles width.
				if ( ( !IsScaleInverted && TitlesPosition == TitlesPosition.ScaleStart ) || ( IsScaleInverted && TitlesPosition == TitlesPosition.ScaleEnd ) )
				{
					View.PositionTitlesCanvas( 0, 0 );
					View.PositionDrawingCanvas( _titlesSize.Width, 0 );
				}
				else
				{
					View.PositionDrawingCanvas( 0, 0 );
					View.PositionTitlesCanvas( Viewport.Width, 0 );
				}
			}
			else
			{
				// Vertical layout puts ScaleStart titles below the drawing, since the scale starts
				// at the bottom.
				if ( ( !IsScaleInverted && TitlesPosition == TitlesPosition.ScaleStart ) || ( IsScaleInverted && TitlesPosition == TitlesPosition.ScaleEnd ) )
				{
					View.PositionDrawingCanvas( 0, 0 );
					View.PositionTitlesCanvas( 0, Viewport.Height );
				}
				else
				{
					View.PositionDrawingCanvas( 0, _titlesSize.Height );
					View.PositionTitlesCanvas( 0, 0 );
				}
			}

			if ( !string.IsNullOrEmpty( Title ) || !string.IsNullOrEmpty( Subtitle ) )
			{
				int row = 0;
				// The title sits above the subtitle, except for vertical titles at the top end of
				// the scale. There the rows are reversed by indexing from the end of the displayed
				// list.
				if ( Orientation == LinearScaleOrientation.Horizontal || ( IsScaleInverted && TitlesPosition == TitlesPosition.ScaleStart ) || ( !IsScaleInverted && TitlesPosition == TitlesPosition.ScaleEnd ) )
				{
					if ( !string.IsNullOrEmpty( Title ) )
					{
						TextBlock title = _displayedTitles[row];
						Grid.SetRow( title, row );
						row++;
					}
					if ( !string.IsNullOrEmpty( Subtitle ) )
					{
						TextBlock subtitle = _displayedTitles[row];
						Grid.SetRow( subtitle, row );
					}
				}
				else
				{
					if ( !string.IsNullOrEmpty( Subtitle ) )
					{
						TextBlock subtitle = _displayedTitles[_displayedTitles.Count - row - 1];
						Grid.SetRow( subtitle, row );
						row++;
					}
					if ( !string.IsNullOrEmpty( Title ) )
					{
						TextBlock title = _displayedTitles[_displayedTitles.Count - row - 1];
						Grid.SetRow( title, row );
					}
				}
			}

			pool.DeferDisactivate = false;
		}

		private void ShowTooltips( Point point, object data )
		{
			// Hit testing goes in this order: target marker, then value bar, then ranges in
			// display order. The first hit wins, so the marker takes precedence where it overlaps
			// the bar.
			PathVisualData targetValue = new PathVisualData( "targetValue", View.GetTargetValuePath( ) );
			List<List<Point>> points = targetValue.GetPoints( new GetPointsSettings( ) );
			if ( points.Count > 0 )
			{
				bool result = PolygonUtil.PolygonContainsPoint( points[0], point );
				if ( result )
				{
					View.ShowTooltip( point, data, -1, "targetvalue" );
					return;
				}
			}
			PathVisualData value = new PathVisualData( "value", View.GetValuePath( ) );
			List<List<Point>> points2 = value.GetPoints( new GetPointsSettings( ) );
			if ( points2.Count > 0 )
			{
				bool result = PolygonUtil.PolygonContainsPoint( points2[0], point );
				if ( result )
				{
					View.ShowTooltip( point, data, -1, "value" );
					return;
				}
			}
			for ( int index = 0; index < _displayedRanges.Count; index++ )
			{
				PathVisualData pathData = new PathVisualData( "range", _displayedRanges[index] );
				List<List<Point>> points3 = pathData.GetPoints( new GetPointsSettings( ) );
				if ( points3.Count > 0 )
				{
					bool result = PolygonUtil.PolygonContainsPoint( points3[0], point );
					if ( result )
					{
						View.ShowTooltip( point, data, index, "range" );
						return;
					}
				}
			}

			View.HideTooltip( );
		}

		private void RefreshViewport( )
		{
			if ( !IsDirty )
				return;

			LinearGraphScaleFrame scaleFrame = NextFrame.ScaleFrame;
			if ( Orientation == LinearScaleOrientation.Horizontal )
			{
				double height = 0;
				for ( int index = 0; index < scaleFrame.LabelHeights.Length; index++ )
				{
					height = Math.Max( height, scaleFrame.LabelHeights[index] );
				}
				// The scale viewport excludes the tallest label, leaving room for labels below the
				// scale.
				double availableHeight = Viewport.Height >= height ? Viewport.Height - height : Viewport.Height;
				this.ScaleViewport = new Rect( 0, 0, this.Viewport.Width, availableHeight );
			}
			else
			{
				double width = 0;
				for ( int index = 0; index < scaleFrame.LabelWidths.Length; index++ )
				{
					width = Math.Max( width, scaleFrame.LabelWidths[index] );
				}
				double availableWidth = Viewport.Width >= width ? Viewport.Width - width : Viewport.Width;
				// Vertical labels sit on the left, so the scale viewport starts after the widest
				// label.
				this.ScaleViewport = new Rect( width, 0, availableWidth, Viewport.Height );
			}
		}

		[System.Runtime.CompilerServices.DontObfuscate]
		protected XamBulletGraphView View
		{
			get;
			set;
		}

		protected internal Rect Viewport
		{
			get
			{
				return this._viewport;
			}
			set
			{
				Rect old = this._viewport;
				this._viewport = value;
				if ( !old.Equals( this._viewport ) )
					OnViewportChanged( old, this._viewport );
			}
		}

		protected internal Rect ScaleViewport
		{
			get
			{
				return this._scaleViewport;
			}
			set
			{
				this._scaleViewport = value;
			}
		}

		protected internal Rect BackingViewport
		{
			get
			{
				return this._backingViewport;
			}
			set
			{
				this._backingViewport = value;
			}
		}

		protected virtual bool IsValid( )
		{
			// Arranging is skipped until the bounds are numbers, the viewport has been set and the
			// view reports ready.
			if ( double.IsNaN( ActualMinimumValue ) || double.IsNaN( ActualMaximumValue ) )
				return false;

			if ( Viewport.IsEmpty )
				return false;

            return View.Ready();
		}

		internal void ArrangeGauge()
		{
			if ( !IsValid( ) )
				return;

			// The scaler is rebuilt on every arrange because the viewport may have changed since
			// the last property change.
			double scaleStart = this.ScaleStart( );
			this.Scaler = new LinearGraphScaler( ActualMinimumValue, ActualMaximumValue, scaleStart, scaleStart + ScaleLength( ), IsScaleInverted );
			
			if(this.IsDirty)
			{
				if(Animating)
				{
					if(Animator.NeedsFlush)
						Animator.Flush();
					// While a transition is running, the frame currently on screen (CurrentFrame,
					// already interpolated) becomes the new start point. The new transition then
					// begins from what the user sees rather than jumping back. The old start
					// buffer is recycled as the next interpolation target.
					BulletGraphFrame swap = PreviousFrame;
					PreviousFrame = CurrentFrame;
					CurrentFrame = swap;
				}
				else
				{
					// With no transition running, the last target frame becomes the previous
					// frame. Its buffer is handed back as NextFrame for the Prepare* calls below
					// to overwrite. The three frames are only ever swapped, never reallocated.
					BulletGraphFrame swap = PreviousFrame;
					PreviousFrame = NextFrame;
					NextFrame = swap;				
				}
			}
			else if(Animating)
			{
				// This branch handles a re-arrange while animating with no property change: only
				// the animated parts are redrawn at the current progress.
				CurrentFrame.Interpolate( this.TransitionProgress, PreviousFrame, NextFrame );

				RenderBacking( CurrentFrame );
				RenderScale( CurrentFrame );
				RenderTargetValue( CurrentFrame );
				RenderValue( CurrentFrame );
			}

			if ( this.IsDirty )
			{
				// PrepareLabels must run before RefreshViewport, because RefreshViewport reads the
				// label widths and heights it stores to shrink the scale viewport. The remaining
				// Prepare* calls depend on that viewport through the scaler.
				PrepareLabels( );
				RefreshViewport( );
				PrepareTargetValue( );
				PrepareValue( );
				PrepareScale( );
				PrepareBacking( );
			}

			// The new transition starts at progress 0. With progress 0 the first frame drawn
			// equals PreviousFrame, so nothing jumps on screen.
			if(this.IsDirty && ShouldAnimate)
			{
				this.StartAnimation( );

				CurrentFrame.Interpolate( this.TransitionProgress, PreviousFrame, NextFrame );

				RenderTitles( CurrentFrame );
				RenderBacking( CurrentFrame );
				RenderScale( CurrentFrame );
				RenderTargetValue( CurrentFrame );
				RenderValue( CurrentFrame );
				RenderTicks( CurrentFrame );	
				RenderLabels( CurrentFrame );
			}
			else if ( this.IsDirty )
			{
				RenderTitles( NextFrame );
				RenderBacking( NextFrame );
				RenderScale( NextFrame );
				RenderTargetValue( NextFrame );
				RenderValue( NextFrame );
				RenderTicks( NextFrame );	
				RenderLabels( NextFrame );
			}
			
			// The dirty flag is cleared only after everything has been prepared and rendered.
			IsDirty = false;
			View.ArrangeComplete();
		}


		private void PrepareScale( )
		{
			BulletGraphFrame frame = this.NextFrame;
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;
			LinearGraphScaler scaler = this.Scaler;

			double minorTickCount = this.MinorTickCount;
			// A NaN minor tick count falls back to the default of 3.
			if ( double.IsNaN( minorTickCount ) )
				minorTickCount = 3;

			scaleFrame.ScaleStartExtent = this.ScaleStartExtent;
			scaleFrame.ScaleEndExtent = this.ScaleEndExtent;

			scaleFrame.ScaleInnerExtent = 0;
			scaleFrame.ScaleOuterExtent = 1;

			scaleFrame.Ranges.Clear( );
			for ( int index = 0; index < this.Ranges.Count; index++ )
			{
				XamLinearGraphRange range = this.Ranges[index];
				// Ranges entirely outside the actual bounds are skipped. A range ending exactly at
				// the minimum is dropped. A range starting exactly at the maximum is kept, with
				// zero length after clamping.
				if ( range.EndValue <= this.ActualMinimumValue || range.StartValue > this.ActualMaximumValue )
					continue;

				double rangeStart = range.StartValue;
				double rangeEnd = range.EndValue;

				// Clamping the range values to the scale bounds
				if ( rangeStart < this.ActualMinimumValue )
					rangeStart = this.ActualMinimumValue;
				if ( rangeEnd > this.ActualMaximumValue )
					rangeEnd = this.ActualMaximumValue;

				LinearGraphRectFrame rangeFrame = new LinearGraphRectFrame( );

				// A brush set on the range itself wins. Otherwise the brush is taken by position
				// from RangeBrushes or RangeOutlines, and stays null when those are empty.
				rangeFrame.Brush = range.Brush != null ? range.Brush : GetBrushByIndex( index, this.RangeBrushes );
				rangeFrame.Outline = range.Outline != null ? range.Outline : GetBrushByIndex( index, this.RangeOutlines );
				rangeFrame.StrokeThickness = range.StrokeThickness;

				rangeFrame.StartValue = scaler.Scale( rangeStart );
				rangeFrame.EndValue = scaler.Scale( rangeEnd );

				rangeFrame.StartInnerExtent = range.InnerStartExtent;
				rangeFrame.EndInnerExtent = range.InnerEndExtent;
				rangeFrame.StartOuterExtent = range.OuterStartExtent;
				rangeFrame.EndOuterExtent = range.OuterEndExtent;

				// use actual range values to calculate inner and outer extents
				if ( double.IsNaN( rangeFrame.StartInnerExtent ) )
					rangeFrame.StartInnerExtent = this.RangeInnerExtent;

				// use actual range values to calculate inner and outer extents
				rangeFrame.EndInnerExtent = range.InnerEndExtent;
				if ( double.IsNaN( rangeFrame.EndInnerExtent ) )
					rangeFrame.EndInnerExtent = this.RangeInnerExtent;

				// use actual range values to calculate inner and outer extents
				rangeFrame.StartOuterExtent = range.OuterStartExtent;
				if ( double.IsNaN( rangeFrame.StartOuterExtent ) )
					rangeFrame.StartOuterExtent = this.RangeOuterExtent;

				// use actual range values to calculate inner and outer extents
				rangeFrame.EndOuterExtent = range.OuterEndExtent;
				if ( double.IsNaN( rangeFrame.EndOuterExtent ) )
					rangeFrame.EndOuterExtent = this.RangeOuterExtent;

				scaleFrame.Ranges.Add( rangeFrame );
			}

			scaleFrame.FontBrush = this.FontBrush;

			scaleFrame.TickBrush = this.TickBrush;
			scaleFrame.TickStrokeThickness = this.TickStrokeThickness;
			scaleFrame.TickStartExtent = TickStartExtent;
			scaleFrame.TickEndExtent = this.TickEndExtent;

			scaleFrame.MinorTickBrush = this.MinorTickBrush;
			scaleFrame.MinorTickStrokeThickness = this.MinorTickStrokeThickness;
			scaleFrame.MinorTickStartExtent = this.MinorTickStartExtent;
			scaleFrame.MinorTickEndExtent = this.MinorTickEndExtent;

			double interval = this.Interval;
			// Interval defaults to a tenth of the span, so 0 to 100 gives 10. An interval of 0
			// means one interval covering the whole span.
			if ( double.IsNaN( interval ) )
				interval = ( ActualMaximumValue - ActualMinimumValue ) / 10;

			if ( interval == 0 )
				interval = ActualMaximumValue - ActualMinimumValue;

			List<double> primaryValueList = new List<double>( );
			List<double> secondaryValueList = new List<double>( );
			// Ticks are generated only for a positive interval.
			if ( interval > 0 )
			{
				double min = ActualMinimumValue + this.TicksPostInitial;
				while ( min <= ActualMaximumValue - this.TicksPreTerminal )
				{
					if ( min <= ActualMaximumValue - this.TicksPreTerminal )
					{
						primaryValueList.Add( scaler.Scale( min ) );

						double secondaryTickCount = minorTickCount;
						for ( int i = 0; i < secondaryTickCount; i++ )
						{
							// The minor ticks split one major interval into MinorTickCount + 1
							// equal parts. With interval 10 and count 3 they fall at 2.5, 5 and
							// 7.5 past each major tick. Any that pass the pre-terminal limit are
							// dropped.
							double delta = interval / ( secondaryTickCount + 1 ) * ( i + 1 );
							if ( delta + min > ActualMaximumValue - this.TicksPreTerminal )
								continue;

							secondaryValueList.Add( scaler.Scale( delta + min ) );
						}

						// Each step is rounded to hundredths so repeated addition does not drift;
						// for example 0.1 + 0.2 gives 0.30000000000000004 and is stored as 0.3.
						// Tick positions therefore land on two-decimal values. An interval that
						// rounding to hundredths would cancel, such as 0.004, is added unrounded.
						min = Math.Round( interval * 100 ) == 0 ? min + interval : Math.Round( ( min + interval ) * 100 ) / 100;
					}
				}
			}

			// The arrays are reallocated only when a count changes. Otherwise they are overwritten
			// in place.
			if(scaleFrame.Ticks.Length != primaryValueList.Count || scaleFrame.MinorTicks.Length != secondaryValueList.Count )
			{
				scaleFrame.Ticks = new double[primaryValueList.Count];
				scaleFrame.MinorTicks = new double[secondaryValueList.Count];
			}

			for(int i = 0 ; i < primaryValueList.Count ; i++)
				scaleFrame.Ticks[i] = primaryValueList[i];
			for(int i = 0 ; i < secondaryValueList.Count ; i++)
				scaleFrame.MinorTicks[i] = secondaryValueList[i];
		}

		private Size MeasureLabels()
		{
			double interval = this.Interval;
			double labelInterval = this.LabelInterval;
			if ( double.IsNaN( interval ) )
				interval = ( ActualMaximumValue - ActualMinimumValue ) / 10;
			if ( double.IsNaN( labelInterval ) )
				labelInterval = interval;

			if ( labelInterval == 0 )
				labelInterval = ActualMaximumValue - ActualMinimumValue;

			List<double> mainList = new List<double>( );
			if ( labelInterval > 0 )
			{
				double min = this.LabelsPostInitial + ActualMinimumValue;
				while ( min <= ActualMaximumValue - this.LabelsPreTerminal )
				{
					if ( min <= ActualMaximumValue - LabelsPreTerminal )
					{
						mainList.Add( min );
					}

					min += labelInterval;
				}
			}

			double[] labelWidths = new double[mainList.Count];
			double[] labelHeights = new double[mainList.Count];

			for ( int index = 0; index < mainList.Count; index++ )
			{
				double value = mainList[index];
				// Label values are rounded to hundredths before formatting, so 33.333 is shown as
				// 33.33. This keeps the text consistent with the rounding used when stepping.
				value = Math.Round( value * 100 ) / 100;
				string label;
				if ( !string.IsNullOrEmpty( LabelFormat ) )
					label = string.Format( LabelFormat, value );
				else
					label = value.ToString( );

				FormatLinearGraphLabelEventArgs args = new FormatLinearGraphLabelEventArgs( );
				args.Value = value;
				// FormatLabel may replace the text. Measuring happens after the event, so the
				// reserved size matches the text that is actually drawn.
				args.Label = label;

				if ( FormatLabel != null )
					FormatLabel( this, args );

				label = args.Label;

				TextBlock temp = new TextBlock( ) { Text = label };
				Size DesiredSize = View.GetLabelSize( temp, default( Size ) );
				labelWidths[index] = DesiredSize.Width;
				labelHeights[index] = DesiredSize.Height;
			}

			double maxWidth = 0;
			double maxHeight = 0;
			// This is the fraction of the length outside the scale. The defaults 0.05 and 0.95
			// give 1 - 0.95 + 0.05 = 0.1, and the divisor below is then 0.9. Labels summing to 200
			// wide therefore need about 222 in total.
			double ScaleLength = 1 - this.ScaleEndExtent + this.ScaleStartExtent;
			if ( Orientation == LinearScaleOrientation.Horizontal )
			{
				for ( int index = 0; index < labelHeights.Length; index++ )
					maxHeight = Math.Max( maxHeight, labelHeights[index] );
				for ( int index = 0; index < labelWidths.Length; index++ )
					maxWidth += labelWidths[index];

				// Half of the first and last label widths are added because those labels are
				// centred on the scale ends and overhang them. A 5-pixel gap is also counted
				// between each pair of neighbouring labels.
				if ( labelWidths.Length > 0 )
					maxWidth += labelWidths[0] / 2;
				if ( labelWidths.Length > 1 )
					maxWidth += labelWidths[labelWidths.Length - 1] / 2;

				if ( labelWidths.Length > 0 )
					maxWidth += ( labelWidths.Length - 1 ) * 5;

				if ( ScaleLength > 0 )
					maxWidth /= Math.Abs( 1 - ScaleLength );
			}
			else
			{
				for ( int index = 0; index < labelWidths.Length; index++ )
					maxWidth = Math.Max( maxWidth, labelWidths[index] );
				for ( int index = 0; index < labelHeights.Length; index++ )
					maxHeight += labelHeights[index];

				// In vertical layout the labels are centred on their ticks, so half of the end
				// labels lie outside the scale. Those halves are taken off the stacked height.
				if ( labelHeights.Length > 0 )
					maxHeight -= labelHeights[0] / 2;
				if ( labelHeights.Length > 1 )
					maxHeight -= labelHeights[labelHeights.Length - 1] / 2;

				if ( ScaleLength > 0 )
					maxHeight /= Math.Abs( 1 - ScaleLength );

				if ( labelHeights.Length > 0 )
					maxHeight += ( labelHeights.Length - 1 ) * 5; // 5 spacing...
			}

			return new Size( maxWidth, maxHeight );
		}

		private void PrepareLabels()
		{
			BulletGraphFrame frame = this.NextFrame;
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;
			LinearGraphScaler scaler = this.Scaler;
			double interval = this.Interval;
			double labelInterval = this.LabelInterval;

			if ( double.IsNaN( interval ) )
				interval = ( ActualMaximumValue - ActualMinimumValue ) / 10;
			if ( double.IsNaN( labelInterval ) )
				labelInterval = interval;

			if ( labelInterval == 0 )
				labelInterval = ActualMaximumValue - ActualMinimumValue;

			List<Tuple<double, double>> filteredValues = new List<Tuple<double, double>>( );
			if ( labelInterval > 0 )
			{
				double min = this.LabelsPostInitial + ActualMinimumValue;
				while ( min <= ActualMaximumValue - this.LabelsPreTerminal )
				{
					// min didn't get bumped unless we're going to add
					//  and we're trying to avoid infinite loops
					if ( min <= ActualMaximumValue - LabelsPreTerminal )
					{
						filteredValues.Add( new Tuple<double, double>( min, scaler.Scale( min ) ) );
						min = Math.Round( labelInterval * 100 ) == 0 ? min + labelInterval : Math.Round( ( min + labelInterval ) * 100 ) / 100;
					}
				}
			}

			// All label arrays share one length, so the length of Labels alone decides whether
			// they are reallocated.
			if(scaleFrame.Labels.Length != filteredValues.Count)
			{
				scaleFrame.LabelValues = new double[filteredValues.Count];
				scaleFrame.Labels = new string[filteredValues.Count];
				scaleFrame.LabelWidths = new double[filteredValues.Count];
				scaleFrame.LabelHeights = new double[filteredValues.Count];
				scaleFrame.LabelXOffsets = new double[filteredValues.Count];
				scaleFrame.LabelYOffsets = new double[filteredValues.Count];
			}

			scaleFrame.LabelExtent = this.LabelExtent;

			FormatLinearGraphLabelEventArgs formatArgs = new FormatLinearGraphLabelEventArgs( );
			formatArgs.ActualMinimumValue = ActualMinimumValue;
			formatArgs.ActualMaximumValue = ActualMaximumValue;

			AlignLinearGraphLabelEventArgs alignArgs = new AlignLinearGraphLabelEventArgs( );
			alignArgs.ActualMinimumValue = ActualMinimumValue;
			alignArgs.ActualMaximumValue = ActualMaximumValue;

			for(int i = 0 ; i < filteredValues.Count ; i++)
			{
				double value = filteredValues[i].Item1;
				value = Math.Round( value * 100 ) / 100;
				string label;
				if ( !String.IsNullOrEmpty( LabelFormat ) )
					label = String.Format( LabelFormat, value );
				else
					label = value.ToString( );

				formatArgs.Value = value;
				alignArgs.Value = value;

				formatArgs.Label = label;
				if ( FormatLabel != null )
					FormatLabel( this, formatArgs );
				label = formatArgs.Label;

				alignArgs.Label = label;

				TextBlock temp = new TextBlock( ) { Text = label };
				Size DesiredSize = View.GetLabelSize( temp, default( Size ) );
				alignArgs.Width = DesiredSize.Width;
				alignArgs.Height = DesiredSize.Height;

				if ( Orientation == LinearScaleOrientation.Horizontal )
				{
					// Horizontal labels sit centred above their point, offset by minus half the
					// width and minus the full height. Vertical labels sit to the left, centred
					// vertically. AlignLabel handlers may override these offsets.
					alignArgs.OffsetX = -1 * ( DesiredSize.Width / 2 );
					alignArgs.OffsetY = -1 * DesiredSize.Height;
				}
				else
				{
					alignArgs.OffsetX = -1 * DesiredSize.Width;
					alignArgs.OffsetY = -1 * DesiredSize.Height / 2;
				}

				// Handlers may change Width, Height and the offsets. The stored values come from
				// the event args, not from the measured size.
				if ( this.AlignLabel != null )
					this.AlignLabel( this, alignArgs );

				scaleFrame.LabelWidths[i] = alignArgs.Width;
				scaleFrame.LabelHeights[i] = alignArgs.Height;

				scaleFrame.LabelXOffsets[i] = alignArgs.OffsetX;
				scaleFrame.LabelYOffsets[i] = alignArgs.OffsetY;

				scaleFrame.Labels[i] = label;
				scaleFrame.LabelValues[i] = filteredValues[i].Item2;
			}
		}

		private void PrepareBacking()
		{
			BulletGraphFrame frame = this.NextFrame;
			LinearGraphBackingFrame backingFrame = frame.BackingFrame;

			backingFrame.Brush = this.BackingBrush;
			backingFrame.Outline = this.BackingOutline;
			backingFrame.StrokeThickness = this.BackingStrokeThickness;
			backingFrame.InnerExtent = this.BackingInnerExtent;
			backingFrame.OuterExtent = this.BackingOuterExtent;
		}

		private void PrepareTargetValue()
		{
			BulletGraphFrame frame = this.NextFrame;
			LinearGraphRectFrame needleFrame = frame.NeedleFrame;
			LinearGraphScaler scaler = this.Scaler;

			needleFrame.StartInnerExtent = TargetValueInnerExtent;
			needleFrame.EndInnerExtent = TargetValueInnerExtent;
			needleFrame.StartOuterExtent = TargetValueOuterExtent;
			needleFrame.EndOuterExtent = TargetValueOuterExtent;

			needleFrame.Brush = TargetValueBrush;
			needleFrame.Outline = TargetValueOutline;
			needleFrame.StrokeThickness = TargetValueStrokeThickness;

			// The extents and brushes above are kept even when there is no target. Start and end
			// values keep whatever they held before.
			if ( double.IsNaN( TargetValue ) )
				return;

			double scaledTargetValue = scaler.Scale( TargetValue );
			// TargetValueBreadth is in pixels, since it is applied after scaling. The default
			// breadth of 3 puts the marker 1.5 pixels on each side of the scaled target.
			double targetValueOffset = (double)( this.TargetValueBreadth / 2 );

			needleFrame.StartValue = scaledTargetValue - targetValueOffset;
			needleFrame.EndValue = scaledTargetValue + targetValueOffset;
		}

		private void PrepareValue()
		{
			BulletGraphScaleFrame scaleFrame = (BulletGraphScaleFrame)this.NextFrame.ScaleFrame;
			LinearGraphScaler scaler = this.Scaler;

			double value = Value;

			if ( double.IsNaN( value ) )
				return;

			// The value bar always starts at ActualMinimumValue and runs to Value in scaled
			// coordinates.
			double oldValue = this.ActualMinimumValue;
			if ( double.IsNaN( oldValue ) )
				oldValue = ActualMinimumValue;

			double newValue = Value;
			LinearGraphRectFrame actualRectFrame = new LinearGraphRectFrame( );

			actualRectFrame.Brush = this.ValueBrush;
			actualRectFrame.Outline = this.ValueOutline;
			actualRectFrame.StrokeThickness = this.ValueStrokeThickness;

			actualRectFrame.StartValue = scaler.Scale( oldValue );
			actualRectFrame.EndValue = scaler.Scale( newValue );
			actualRectFrame.StartInnerExtent = ValueInnerExtent;
			actualRectFrame.EndInnerExtent = ValueInnerExtent;
			actualRectFrame.StartOuterExtent = ValueOuterExtent;
			actualRectFrame.EndOuterExtent = ValueOuterExtent;

			scaleFrame.ActualValue = actualRectFrame;
		}

		/// <summary>
		/// The index wraps around the collection. With 5 ranges and 3 brushes, range 4 uses brush
		/// 1. A null or empty collection gives null.
		/// </summary>
		internal Brush GetBrushByIndex( int index, BrushCollection brushes )
		{
			if ( brushes != null && brushes.Count > 0 )
				return brushes[index % brushes.Count];

			return null;
		}

		private void RenderTicks(LinearGraphFrame frame)
		{
			Rect viewport = ScaleViewport;
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;

			StackPool<Path> primaryPool = Ticks;
			double[] primaryValues = scaleFrame.Ticks;
			double primaryTickStartExtent = scaleFrame.TickStartExtent;
			double primaryTickEndExtent = scaleFrame.TickEndExtent;
			Brush primaryTickBrush = scaleFrame.TickBrush;
			double primaryTickStrokeThickness = scaleFrame.TickStrokeThickness;

			double[] secondaryValues = scaleFrame.MinorTicks;
			double secondaryTickStartExtent = scaleFrame.MinorTickStartExtent;
			double secondaryTickEndExtent = scaleFrame.MinorTickEndExtent;
			Brush secondaryTickBrush = scaleFrame.MinorTickBrush;
			double secondaryTickStrokeThickness = scaleFrame.MinorTickStrokeThickness;

			primaryPool.DeferDisactivate = true;
			int index;
			for ( index = 0; index < this._displayedTicks.Count; index++ )
				primaryPool.Push( _displayedTicks[index] );
			_displayedTicks.Clear( );

			// Horizontal ticks are measured from the bottom of the scale breadth. With breadth 50,
			// start extent 0.1 maps to y 45 and end extent 0.2 maps to y 40.
			double left = ScaleBreadth( );
			double length = ViewportLength( );

			for ( int i = 0; i < primaryValues.Length; i++ )
			{
				double fromX, fromY, toX, toY;

				if ( Orientation == LinearScaleOrientation.Vertical )
				{
					fromX = viewport.Left + left * primaryTickStartExtent;
					// Vertical positions are flipped so that larger scaled values appear higher.
					fromY = length - primaryValues[i];
					toX = viewport.Left + left * primaryTickEndExtent;
					toY = fromY;
				}
				else
				{
					fromX = viewport.Left + primaryValues[i];
					fromY = left * ( 1 - primaryTickStartExtent );
					toX = fromX;
					toY = left * ( 1 - primaryTickEndExtent );
				}

				Path tick = primaryPool.Pop( );
				PathGeometry geometry = new PathGeometry( );
				PathFigure figure = new PathFigure( );
				figure.StartPoint = new Point( fromX, fromY );

				figure.Segments.Add( new LineSegment( ) { Point = new Point( toX, toY ) } );
				geometry.Figures.Add( figure );

				tick.Data = geometry;
				tick.Stroke = primaryTickBrush;
				tick.StrokeThickness = primaryTickStrokeThickness;

				_displayedTicks.Add( tick );
			}

			for ( int i = 0; i < secondaryValues.Length; i++ )
			{
				double fromX, fromY, toX, toY;

				if ( Orientation == LinearScaleOrientation.Vertical )
				{
					fromX = viewport.Left + left * secondaryTickStartExtent;
					fromY = length - secondaryValues[i];
					toX = viewport.Left + left * secondaryTickEndExtent;
					toY = fromY;
				}
				else
				{
					fromX = secondaryValues[i];
					fromY = left * ( 1 - secondaryTickStartExtent );
					toX = fromX;
					toY = left * ( 1 - secondaryTickEndExtent );
				}

				Path secondaryTick = primaryPool.Pop( );
				PathGeometry geometry = new PathGeometry( );
				PathFigure figure = new PathFigure( );
				figure.StartPoint = new Point( fromX, fromY );

				figure.Segments.Add( new LineSegment( ) { Point = new Point( toX, toY ) } );
				geometry.Figures.Add( figure );

				secondaryTick.Data = geometry;
				secondaryTick.Stroke = secondaryTickBrush;
				secondaryTick.StrokeThickness = secondaryTickStrokeThickness;

				_displayedTicks.Add( secondaryTick );
			}

			primaryPool.DeferDisactivate = false;
		}

		private void RenderLabels(LinearGraphFrame frame)
		{
			Rect viewport = this.ScaleViewport;
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;

			double[] values = scaleFrame.LabelValues;
			string[] labels = scaleFrame.Labels;

			double[] xOffsets = scaleFrame.LabelXOffsets;
			double[] yOffsets = scaleFrame.LabelYOffsets;

			double distanceBeforeTerminalPoint = scaleFrame.LabelExtent;

			StackPool<TextBlock> pool = Labels;
			pool.DeferDisactivate = true;

			int index;
			for ( index = 0; index < _displayedLabels.Count; index++ )
				pool.Push( _displayedLabels[index] );
			_displayedLabels.Clear( );

			Brush brush = scaleFrame.FontBrush;
			double length = ViewportBreadth( );

			for (int i = 0; i < labels.Length; i++)
			{
				double fromX, fromY;

				if ( Orientation == LinearScaleOrientation.Vertical )
				{
					// LabelExtent places labels across the breadth. Horizontal labels use 1 -
					// extent, so the default of 0 puts them at the bottom edge.
					fromX = viewport.Left + length * distanceBeforeTerminalPoint;
					fromY = viewport.Top + ViewportLength( ) - values[i];
				}
				else
				{
					fromX = viewport.Left + values[i];
					fromY = viewport.Top + length * ( 1 - distanceBeforeTerminalPoint );
				}

				TextBlock textBlock = pool.Pop( );
				textBlock.Text = labels[i];
				View.SetTextBrush( textBlock, brush );

				double xOffset = xOffsets[i];
				double yOffset = yOffsets[i];

				View.PositionLabel( textBlock, fromX + xOffset, fromY + yOffset );
				this._displayedLabels.Add( textBlock );
			}

			pool.DeferDisactivate = false;
		}

		private void RenderScale(LinearGraphFrame frame)
		{
			LinearGraphScaleFrame scaleFrame = frame.ScaleFrame;

			StackPool<Path> pool = this.RangeShapes;
			pool.DeferDisactivate = true;

			int index;
			for ( index = 0; index < this._displayedRanges.Count; index++ )
				pool.Push( _displayedRanges[index] );
			this._displayedRanges.Clear( );

			double scaleBreadth = ScaleBreadth( );
			double scaleLength = ViewportLength( );
			Point scaleStart = ScaleStartPoint( );

			Path scalePath = View.GetScalePath( );
			scalePath.Data = scaleFrame.GetPathGeometry( scaleStart, scaleBreadth, scaleLength, Orientation );

			for(int i = 0 ; i < scaleFrame.Ranges.Count ; i++)
			{
				LinearGraphRectFrame rangeFrame = scaleFrame.Ranges[i];

				Path rangePath = pool.Pop( );
				rangePath.Data = rangeFrame.GetPathGeometry( scaleStart, scaleBreadth, scaleLength, Orientation );
				rangePath.Fill = rangeFrame.Brush;
				rangePath.Stroke = rangeFrame.Outline;
				rangePath.StrokeThickness = rangeFrame.StrokeThickness;

				this._displayedRanges.Add( rangePath );
			}

			View.SetRangeRenderOrder( this._displayedRanges );

			pool.DeferDisactivate = false;
		}

		private void RenderBacking(LinearGraphFrame frame)
		{
			Rect viewport = this.BackingViewport;

			Path backingPath = View.GetBackingPath( );

			LinearGraphBackingFrame backingFrame = frame.BackingFrame;

			// The backing covers the whole backing viewport, with length and breadth chosen by
			// orientation.
			double length = Orientation == LinearScaleOrientation.Horizontal ? viewport.Height : viewport.Width;
			double breadth = Orientation == LinearScaleOrientation.Horizontal ? viewport.Width : viewport.Height;

			PathGeometry primaryRect = backingFrame.GetPathGeometry( length, breadth, Orientation );
			backingPath.Data = primaryRect;

			backingPath.Fill = backingFrame.Brush;
			backingPath.Stroke = backingFrame.Outline;
			backingPath.StrokeThickness = backingFrame.StrokeThickness;
		}

		private void RenderTargetValue( LinearGraphFrame frame )
		{
			Path path = View.GetTargetValuePath( );

			if ( double.IsNaN( TargetValue ) )
			{
				path.Data = null;
				return;
			}

			// A target outside the actual bounds is not drawn at all rather than clamped.
			if ( TargetValue < ActualMinimumValue || TargetValue > ActualMaximumValue )
			{
				path.Data = null;
				return;
			}

			LinearGraphRectFrame rectFrame = frame.NeedleFrame;

			double width = ScaleBreadth( );
			double length = ViewportLength( );
			Point scaleStart = ScaleStartPoint( );

			PathGeometry primaryRect = rectFrame.GetPathGeometry( scaleStart, width, length, Orientation );
			path.Data = primaryRect;

			path.Fill = rectFrame.Brush;
			path.Stroke = rectFrame.Outline;
			path.StrokeThickness = rectFrame.StrokeThickness;
		}

		private void RenderValue( LinearGraphFrame frame )
		{
			Path actualValueRect = View.GetValuePath( );

			double currentValue = Value;
			// The bar is hidden when Value is NaN, lies outside the bounds, or equals the minimum,
			// which would give a zero-length bar.
			if(currentValue <= ActualMinimumValue || currentValue > ActualMaximumValue || double.IsNaN( currentValue ))
			{
				actualValueRect.Data = null;
				return;
			}

			BulletGraphScaleFrame scaleFrame = (BulletGraphScaleFrame)frame.ScaleFrame;

			double width = ScaleBreadth( );
			double length = ViewportLength( );
			Point scaleStart = ScaleStartPoint( );

			LinearGraphRectFrame actualFrame = scaleFrame.ActualValue;
			PathGeometry actual = actualFrame.GetPathGeometry( scaleStart, width, length, Orientation );
			actualValueRect.Data = actual;

			actualValueRect.Fill = actualFrame.Brush;
			actualValueRect.Stroke = actualFrame.Outline;
			actualValueRect.StrokeThickness = actualFrame.StrokeThickness;
		}

		private void OnViewportChanged( Rect oldViewport, Rect newViewport )
		{
			IsDirty = true;
            View.ScheduleArrange();
		}

		private void OnLabelsViewportChanged( Rect oldViewport, Rect newViewport )
		{
			IsDirty = true;
            View.ScheduleArrange();
		}

		private double ScaleBreadth( )
		{
			if ( Orientation == LinearScaleOrientation.Vertical )
			{
				if ( !MergeViewPorts )
				{
					Rect viewport = this.ScaleViewport;
					return viewport.Width;
				}

				return Viewport.Width;
			}
			else
			{
				if ( !MergeViewPorts )
				{
					Rect viewport = this.ScaleViewport;
					return viewport.Height;
				}

				return Viewport.Height;
			}
		}

		private double ScaleLength()
		{
			if ( Orientation == LinearScaleOrientation.Horizontal )
				return Viewport.Width * ( ScaleEndExtent - ScaleStartExtent );
			return Viewport.Height * ( ScaleEndExtent - ScaleStartExtent );
		}

		private double ViewportBreadth( )
		{
			if ( Orientation == LinearScaleOrientation.Vertical )
				return Viewport.Width;
			return Viewport.Height;
		}

		private double ViewportLength( )
		{
			if ( Orientation == LinearScaleOrientation.Horizontal )
				return Viewport.Width;
			return Viewport.Height;
		}

		private double ScaleStart( )
		{
			double scaleStart = ScaleStartExtent;

			if ( Orientation == LinearScaleOrientation.Horizontal )
			{
				if ( IsScaleInverted )
					scaleStart = 1 - ScaleEndExtent;

				// Inversion mirrors the start to 1 - ScaleEndExtent. With width 400 and extents
				// 0.05 and 0.95, the scale starts at 20 and runs 360 in either direction.
				return Viewport.Left + ( Viewport.Width * scaleStart );
			}

			if ( IsScaleInverted )
				scaleStart = 1 - ScaleEndExtent;

			return Viewport.Top + ( Viewport.Height * scaleStart );
		}

		private Point ScaleStartPoint( )
		{
			double offsetX;
			double offsetY;

			Rect scaleViewport = this.ScaleViewport;
			offsetX = scaleViewport.Left;
			// With merged viewports the scale ignores the label offset and starts at the left
			// edge.
			if ( MergeViewPorts )
				offsetX = 0;

			offsetY = ScaleStartExtent;

			if ( Orientation == LinearScaleOrientation.Horizontal )
			{
				if ( IsScaleInverted )
					offsetY = 1 - ScaleEndExtent;
				return new Point( offsetX + ( this.ScaleViewport.Width * offsetY ), this.ScaleViewport.Top );
			}

			// Vertical y grows downward, so the non-inverted scale is anchored at 1 -
			// ScaleEndExtent from the top.
			if ( !IsScaleInverted )
				offsetY = 1 - ScaleEndExtent;

			return new Point( offsetX, this.ScaleViewport.Top + ( this.ScaleViewport.Height * offsetY ) );
		}

		private void OnPropertyChanged( string propertyName, object oldValue, object newValue )
		{
            switch ( propertyName )
            {
                // Brush changes are forwarded to the view first. Most of them also fall through to
                // the second switch, which marks the graph dirty.
                case ValueBrushPropertyName:
                case TargetValueBrushPropertyName:
                case TargetValueOutlinePropertyName:
                case BackingBrushPropertyName:
                case BackingOutlinePropertyName:
                case TickBrushPropertyName:
                case MinorTickBrushPropertyName:
                    View.OnBrushChanged( propertyName, oldValue, newValue );
                    break;
                case RangeBrushesPropertyName:
                    View.OnRangeBrushesChanged( ( BrushCollection )oldValue, ( BrushCollection )newValue );
                    break;
                case RangeOutlinesPropertyName:
                    View.OnRangeOutlinesChanged( ( BrushCollection )oldValue, ( BrushCollection )newValue );
                    break;
            }
			switch ( propertyName )
			{
                case TransitionDurationPropertyName:
                    // The animator's interval follows TransitionDuration. A duration of 0 disables
                    // transitions through ShouldAnimate.
                    this.Animator.IntervalMilliseconds = this.TransitionDuration;    
                    View.ScheduleArrange();
                    break;
                case TransitionProgressPropertyName:
                    // When a transition finishes, Next and Previous are swapped and every Prepare*
                    // runs again, so NextFrame is rebuilt from the current property values.
                    // Interpolating at progress 1 below then shows that frame.
                    if( this.TransitionProgress >= 1.0 )
                    {
                        this.Animator.Stop();
                        BulletGraphFrame swap = this.NextFrame;
                        this.NextFrame = this.PreviousFrame;
                        this.PreviousFrame = swap;

                        this.PrepareLabels();
                        this.PrepareTargetValue();
                        this.PrepareValue();
                        this.PrepareScale();
                        this.PrepareBacking();

                        this.RenderTitles( this.NextFrame );
                        this.RenderBacking( this.NextFrame );
                        this.RenderScale( this.NextFrame );
                        this.RenderTargetValue( this.NextFrame );
                        this.RenderValue( this.NextFrame );
                        this.RenderTicks( this.NextFrame );
                        this.RenderLabels( this.NextFrame );
                    }
                    // Every tick interpolates between the previous and next frames and redraws all
                    // parts, titles included.
                    CurrentFrame.Interpolate( this.TransitionProgress, this.PreviousFrame, this.NextFrame );
                    RenderTitles( CurrentFrame );

                    RenderBacking( CurrentFrame );
                    RenderScale( CurrentFrame );
                    RenderTargetValue( CurrentFrame );
                    RenderValue( CurrentFrame );
                    RenderTicks( CurrentFrame );
                    RenderLabels( CurrentFrame );
                    View.ArrangeComplete();
                    break;
				case ValuePropertyName:
				case ValueInnerExtentPropertyName:
				case ValueOuterExtentPropertyName:
				case ValueBrushPropertyName:
				case LabelFormatPropertyName:
				case FontBrushPropertyName:
				case TitlesPositionPropertyName:
				case TitlePropertyName:
				case SubtitlePropertyName:
				case TitlesHorizontalRatioPropertyName:
				case TitleStylePropertyName:
				case SubtitleStylePropertyName:
				case ValueOutlinePropertyName:
				case ValueStrokeThicknessPropertyName:
				case TargetValueBrushPropertyName:
				case TargetValueOutlinePropertyName:
				case TargetValueStrokeThicknessPropertyName:
				case TargetValueBreadthPropertyName:
				case TargetValueInnerExtentPropertyName:
				case TargetValueOuterExtentPropertyName:
				case BackingBrushPropertyName:
				case BackingOutlinePropertyName:
				case TickBrushPropertyName:
				case MinorTickBrushPropertyName:
				case RangeBrushesPropertyName:
				case RangeOutlinesPropertyName:
				case MergeViewPortsPropertyName:
                case TargetValuePropertyName:
                case TargetValueNamePropertyName:
				case RangeInnerExtentPropertyName:
				case RangeOuterExtentPropertyName:
				case BackingStrokeThicknessPropertyName:
				case BackingInnerExtentPropertyName:
				case BackingOuterExtentPropertyName:
				case IntervalPropertyName:
				case LabelIntervalPropertyName:
				case LabelExtentPropertyName:
				case LabelsPostInitialPropertyName:
				case LabelsPreTerminalPropertyName:
				case TicksPostInitialPropertyName:
				case TicksPreTerminalPropertyName:
				case TickStartExtentPropertyName:
				case TickEndExtentPropertyName:
				case TickStrokeThicknessPropertyName:
				case MinorTickStartExtentPropertyName:
				case MinorTickEndExtentPropertyName:
				case MinorTickCountPropertyName:
				case MinorTickStrokeThicknessPropertyName:
					IsDirty = true;
					View.ScheduleArrange();
					break;
				case RangesPropertyName:
					LinearGraphRangeCollection oldRanges = ( LinearGraphRangeCollection )oldValue;
					LinearGraphRangeCollection newRanges = ( LinearGraphRangeCollection )newValue;
					// Handlers move from the old collection to the new one, so edits to a replaced
					// collection no longer redraw the graph.
					if ( oldRanges != null )
						oldRanges.CollectionChanged -= Ranges_CollectionChanged;
					if ( newRanges != null )
						newRanges.CollectionChanged += Ranges_CollectionChanged;

					IsDirty = true;
					View.ScheduleArrange();
					break;
				case OrientationPropertyName:
				case IsScaleInvertedPropertyName:
				case MinimumValuePropertyName:
				case MaximumValuePropertyName:
				case ScaleEndExtentPropertyName:
				case ScaleStartExtentPropertyName:
					// Actual bounds are ordered regardless of how the user set them. MinimumValue
					// 100 and MaximumValue 0 give a scale from 0 to 100.
					ActualMinimumValue = Math.Min( MinimumValue, MaximumValue );
					ActualMaximumValue = Math.Max( MinimumValue, MaximumValue );

					double scaleStart = ScaleStart( );
					// The scaler is rebuilt here as well as in ArrangeGauge, because the scale
					// start and length depend on the orientation, inversion and extents that just
					// changed.
					Scaler = new LinearGraphScaler( ActualMinimumValue, ActualMaximumValue, scaleStart, scaleStart + ScaleLength( ), IsScaleInverted );
					IsDirty = true;
					View.ScheduleArrange();
					break;
			}
		}

		[System.Runtime.CompilerServices.Weak]
		private void Ranges_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			// Each range raises its own property changes, so items are unhooked on removal and
			// hooked on insertion.
			if ( e.OldItems != null )
			{
				foreach ( XamLinearGraphRange rangeSetting in e.OldItems )
					rangeSetting.PropertyChanged -= Range_PropertyChanged;
			}
			if ( e.NewItems != null )
			{
				foreach ( XamLinearGraphRange rangeSetting in e.NewItems )
					rangeSetting.PropertyChanged += Range_PropertyChanged;
			}

			IsDirty = true;
			View.ScheduleArrange();
		}

		[System.Runtime.CompilerServices.Weak]
		private void Range_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			IsDirty = true;
			View.ScheduleArrange();
		}

		protected bool IsDirty
		{
			get;
			set;
		}

		[System.Runtime.CompilerServices.DontObfuscate]
		internal void Refresh( )
		{
			IsDirty = true;
			View.ScheduleArrange();
		}
	}
}
