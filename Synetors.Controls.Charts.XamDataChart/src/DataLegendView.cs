/*
 * Manages the WPF elements a data legend draws into. Five pools hand out title, value, units and
 * label TextBlocks and badge ContentControls. Each element that is created goes onto the
 * template's content canvas and is recorded in a list for its kind. When the template supplies a
 * canvas, OnTemplateProvided moves the existing elements onto it, so elements created before a
 * template arrives still appear. Refreshes are driven by the XamDataLegend model, either through
 * its dispatcher or immediately, and default fonts are built lazily and cached while default
 * brushes all return one shared brush.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;


using Synetors.Framework;
using Synetors.Controls;
using Synetors;
using Synetors.Controls.Charts;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
	internal class DataLegendView 
	{

		/// <summary>
		/// Canvas taken from the template part named PART_CONTENT. It is null until
		/// OnTemplateProvided runs, and while it is null the create and destroy callbacks only
		/// update the tracking lists.
		/// </summary>
		private Canvas _content;

		/// <summary>
		/// Default fonts, one per text kind, are lazily built. Each stays null until its
		/// GetDefault...Font getter first runs, and that same instance is reused afterwards.
		/// </summary>
		private FontInfo _DefaultTitleTextFont;

		private FontInfo _DefaultValueTextFont;

		private FontInfo _DefaultUnitsTextFont;

		private FontInfo _DefaultLabelTextFont;


		private FontInfo _DefaultHeaderTextFont;

		private FontInfo _DefaultSummaryTextFont;

		private FontInfo _DefaultGroupTextFont;

		/// <summary>
		/// Wires each pool to this view's create, activate, disactivate and destroy callbacks, then
		/// creates the empty tracking lists. _content stays null here, so nothing is placed on
		/// screen until a template provides the canvas.
		/// </summary>
		public DataLegendView(XamDataLegend model)
		{
			Model = model;

			this.TitleTextBlocks = new Pool<System.Windows.Controls.TextBlock>{
				Create = TitleTextCreate ,
				Activate = TitleTextActivate ,
				Disactivate = TitleTextDisactivate ,
				Destroy = TitleTextDestroy
			};
			this.ValueTextBlocks = new Pool<System.Windows.Controls.TextBlock>{
				Create = ValueTextCreate ,
				Activate = ValueTextActivate ,
				Disactivate = ValueTextDisactivate ,
				Destroy = ValueTextDestroy
			};
			this.UnitsTextBlocks = new Pool<System.Windows.Controls.TextBlock>{
				Create = UnitsTextCreate ,
				Activate = UnitsTextActivate ,
				Disactivate = UnitsTextDisactivate ,
				Destroy = UnitsTextDestroy
			};
			this.LegendBadges = new Pool<System.Windows.Controls.ContentControl>{
				Create = LegendBadgeCreate ,
				Activate = LegendBadgeActivate ,
				Disactivate = LegendBadgeDisactivate ,
				Destroy = LegendBadgeDestroy
			};
			this.LabelTextBlocks = new Pool<System.Windows.Controls.TextBlock>{
				Create = LabelTextCreate ,
				Activate = LabelTextActivate ,
				Disactivate = LabelTextDisactivate ,
				Destroy = LabelTextDestroy

			};
			// Each list holds every element of its kind that has been created and not yet
			// destroyed, visible or not, so the elements can be added to a canvas that arrives
			// later.
			this.LabelTextBlocksList = new List<System.Windows.Controls.TextBlock>();
			this.TitleTextBlocksList = new List<System.Windows.Controls.TextBlock>();
			this.ValueTextBlocksList = new List<System.Windows.Controls.TextBlock>();
			this.UnitsTextBlocksList = new List<System.Windows.Controls.TextBlock>();
			this.LegendBadgesList = new List<System.Windows.Controls.ContentControl>();
		}

		

		internal System.Collections.Generic.List<System.Windows.Controls.TextBlock> LabelTextBlocksList
		{
			get;
			set;
		}

		internal System.Collections.Generic.List<System.Windows.Controls.TextBlock> TitleTextBlocksList
		{
			get;
			set;
		}

		internal System.Collections.Generic.List<System.Windows.Controls.TextBlock> ValueTextBlocksList
		{
			get;
			set;
		}

		internal System.Collections.Generic.List<System.Windows.Controls.TextBlock> UnitsTextBlocksList
		{
			get;
			set;
		}

		internal System.Collections.Generic.List<System.Windows.Controls.ContentControl> LegendBadgesList
		{
			get;
			set;
		}


		internal Pool<System.Windows.Controls.TextBlock> LabelTextBlocks
		{
			get;
			set;
		}

		internal Pool<System.Windows.Controls.TextBlock> TitleTextBlocks
		{
			get;
			set;
		}

		internal Pool<System.Windows.Controls.TextBlock> ValueTextBlocks
		{
			get;
			set;
		}

		internal Pool<System.Windows.Controls.TextBlock> UnitsTextBlocks
		{
			get;
			set;
		}

		internal Pool<System.Windows.Controls.ContentControl> LegendBadges
		{
			get;
			set;
		}


		/// <summary>
		/// Creation callback for title text. The new block joins the canvas if one exists and is
		/// always recorded in TitleTextBlocksList, which OnTemplateProvided later reads.
		/// </summary>
		internal TextBlock TitleTextCreate()
		{
			TextBlock result = new TextBlock();
			if (_content != null)
				_content.Children.Add(result);

			this.TitleTextBlocksList.Add(result);
			return result;
		}

		/// <summary>
		/// Activation only toggles visibility; the block stays on the canvas and keeps its last
		/// text, font and position.
		/// </summary>
		internal void TitleTextActivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Collapsed hides the block and leaves it out of measure and render while it is inactive.
		/// </summary>
		internal void TitleTextDisactivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Collapsed;
		}

		/// <summary>
		/// Destroy undoes create: the block leaves both the canvas and the tracking list, so a
		/// later template change will not bring it back.
		/// </summary>
		internal void TitleTextDestroy(TextBlock t)
		{
			if (_content != null)
				_content.Children.Remove(t);

			this.TitleTextBlocksList.Remove(t);
		}

		/// <summary>
		/// The value, units and label creators follow the title pattern, each recording into its
		/// own list so OnTemplateProvided re-adds the right elements.
		/// </summary>
		internal TextBlock ValueTextCreate()
		{
			TextBlock result = new TextBlock();
			if (_content != null)
				_content.Children.Add(result);

			this.ValueTextBlocksList.Add(result);
			return result;
		}

		internal TextBlock UnitsTextCreate()
		{
			TextBlock result = new TextBlock();
			if (_content != null)
				_content.Children.Add(result);


			this.UnitsTextBlocksList.Add(result);
			return result;
		}

		internal TextBlock LabelTextCreate()
		{
			TextBlock result = new TextBlock();
			if (_content != null)
				_content.Children.Add(result);

			this.LabelTextBlocksList.Add(result);
			return result;
		}

		internal void ValueTextActivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Visible;
		}

		internal void ValueTextDisactivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Collapsed;
		}

		internal void UnitsTextActivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Visible;
		}

		internal void UnitsTextDisactivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Collapsed;
		}

		internal void LabelTextActivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Visible;
		}

		internal void LabelTextDisactivate(TextBlock t)
		{
			t.Visibility = System.Windows.Visibility.Collapsed;
		}

		/// <summary>
		/// The destroy callbacks for value, units and label text mirror TitleTextDestroy against
		/// their own lists.
		/// </summary>
		internal void ValueTextDestroy(TextBlock t)
		{
			if (_content != null)
				_content.Children.Remove(t);

			this.ValueTextBlocksList.Remove(t);
		}

		internal void UnitsTextDestroy(TextBlock t)
		{
			if (_content != null)
				_content.Children.Remove(t);

			this.UnitsTextBlocksList.Remove(t);
		}

		internal void LabelTextDestroy(TextBlock t)
		{
			if (_content != null)
				_content.Children.Remove(t);

			this.LabelTextBlocksList.Remove(t);
		}

		/// <summary>
		/// Badges are ContentControls rather than TextBlocks, but they go through the same create,
		/// show, collapse and destroy cycle and are tracked in a list the same way.
		/// </summary>
		internal ContentControl LegendBadgeCreate()
		{
			ContentControl result = new ContentControl();
			if (_content != null)
				_content.Children.Add(result);

			this.LegendBadgesList.Add(result);
			return result;
		}


		internal void LegendBadgeActivate(ContentControl t)
		{
			t.Visibility = System.Windows.Visibility.Visible;
		}

		internal void LegendBadgeDisactivate(ContentControl t)
		{
			t.Visibility = System.Windows.Visibility.Collapsed;
		}


		internal void LegendBadgeDestroy(ContentControl t)
		{
			if (_content != null)
				_content.Children.Remove(t);

			this.LegendBadgesList.Remove(t);
		}

		/// <summary>
		/// The legend control this view serves. It is set once in the constructor and used for
		/// refreshes, measure invalidation and its dispatcher.
		/// </summary>
		public XamDataLegend Model
		{
			get;
			private set;
		}

		/// <summary>
		/// A resize does not re-layout here; it only asks the model to queue a refresh, leaving the
		/// layout work to the model's refresh path.
		/// </summary>
		internal void OnContainerResized()
		{

			this.Model.QueueRefresh();
		}

		/// <summary>
		/// Always true, so a caller that checks validity before rendering never skips this view.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Called with a lookup for template parts. Suppose a first template gave canvas A holding
		/// three blocks and a new template gives canvas B. The three blocks are copied out, A is
		/// cleared, and they are added to B. Clearing A first matters because a WPF element can
		/// have only one parent.
		/// </summary>
		internal void OnTemplateProvided(Func<string, DependencyObject> getTemplateChild)
		{
			Canvas oldContent = this._content;
			var toTransfer = new List<UIElement>();
			if (oldContent != null)
			{
				foreach(UIElement u in oldContent.Children)
				{
					toTransfer.Add(u);
				}
				oldContent.Children.Clear();
			}
			this._content = (Canvas)getTemplateChild("PART_CONTENT");
			foreach(UIElement u in toTransfer)
			{
				this._content.Children.Add(u);
			}

			// On the first canvas ever provided, elements created earlier were never placed
			// anywhere, so every tracked element is added here. On later calls the transfer above
			// has already moved them.
			if (oldContent == null && this._content != null)
			{
				foreach 	(TextBlock t in this.LabelTextBlocksList)
				{
					_content.Children.Add(t);
				}

				foreach 	(TextBlock t in this.TitleTextBlocksList)
				{
					_content.Children.Add(t);
				}

				foreach 	(TextBlock t in this.ValueTextBlocksList)
				{
					_content.Children.Add(t);
				}

				foreach 	(TextBlock t in this.UnitsTextBlocksList)
				{
					_content.Children.Add(t);
				}

				foreach 	(ContentControl t in this.LegendBadgesList)
				{
					_content.Children.Add(t);
				}

			}
		}
		
		/// <summary>
		/// Schedules the model's DoRefresh on its dispatcher at Normal priority and returns at
		/// once, so the refresh runs after the current call finishes. The result is always true.
		/// </summary>
		internal bool QueueRefresh()
		{
			this.Model.Dispatcher.BeginInvoke(new Action(this.Model.DoRefresh), DispatcherPriority.Normal);
			return true;
		}

		/// <summary>
		/// Returns only the size part of FontUtil's measurement of the string in the given font.
		/// </summary>
		internal Size MeasureText(string titleText, FontInfo TitleTextFont)
		{
			Size ts = FontUtil.MeasureString(titleText, TitleTextFont).Size;
			 
			return ts;
		}

		/// <summary>
		/// Sets the Canvas.Left and Canvas.Top attached values, which only affect layout while the
		/// element is a child of a Canvas such as _content.
		/// </summary>
		internal void SetPosition(System.Windows.UIElement element, double left, double top)
		{
			System.Windows.Controls.Canvas.SetLeft(element, left);
			System.Windows.Controls.Canvas.SetTop(element, top);
		}
		/// <summary>
		/// Does nothing in this view; the render context is ignored.
		/// </summary>
		internal void FinishRender(DataLegendContent context)
		{
		}

		/// <summary>
		/// Pushes the font settings onto the block through FontInfo.Apply.
		/// </summary>
		internal void EnsureFont(TextBlock tb, FontInfo fontInfo)
		{
			fontInfo.Apply(tb);
		}

		/// <summary>
		/// Unlike QueueRefresh, this runs the model's DoRefresh synchronously on the calling
		/// thread.
		/// </summary>
		public void Flush()
		{
			Model.DoRefresh();
		}


		/// <summary>
		/// Builds the title default from the data-legend font defaults on the first call and
		/// returns the same cached instance afterwards. Changes made to the returned object are
		/// therefore seen by every later caller.
		/// </summary>
		internal FontInfo GetDefaultTitleTextFont()
		{
			if (_DefaultTitleTextFont != null)
				return _DefaultTitleTextFont;

			_DefaultTitleTextFont = new FontInfo { FontFamily = Synetors.Controls.FontDefaults.DataLegendFontFamily, FontSize = Synetors.Controls.FontDefaults.DataLegendFontSize, FontStyle = Synetors.Controls.FontDefaults.DataLegendFontStyle, FontWeight = Synetors.Controls.FontDefaults.DataLegendFontWeight, FontStretch = Synetors.Controls.FontDefaults.DataLegendFontStretch, FontVariant = Synetors.Controls.FontDefaults.DataLegendFontVariant };
			return _DefaultTitleTextFont;
		}
		/// <summary>
		/// The value, units and label defaults are built the same way with identical settings, but
		/// each kind keeps its own cached instance.
		/// </summary>
		internal FontInfo GetDefaultValueTextFont()
		{
			if (_DefaultValueTextFont != null)
				return _DefaultValueTextFont;

			_DefaultValueTextFont = new FontInfo { FontFamily = Synetors.Controls.FontDefaults.DataLegendFontFamily, FontSize = Synetors.Controls.FontDefaults.DataLegendFontSize, FontStyle = Synetors.Controls.FontDefaults.DataLegendFontStyle, FontWeight = Synetors.Controls.FontDefaults.DataLegendFontWeight, FontStretch = Synetors.Controls.FontDefaults.DataLegendFontStretch, FontVariant = Synetors.Controls.FontDefaults.DataLegendFontVariant };
			return _DefaultValueTextFont;
		}
		internal FontInfo GetDefaultUnitsTextFont()
		{
			if (_DefaultUnitsTextFont != null)
				return _DefaultUnitsTextFont;

			_DefaultUnitsTextFont = new FontInfo { FontFamily = Synetors.Controls.FontDefaults.DataLegendFontFamily, FontSize = Synetors.Controls.FontDefaults.DataLegendFontSize, FontStyle = Synetors.Controls.FontDefaults.DataLegendFontStyle, FontWeight = Synetors.Controls.FontDefaults.DataLegendFontWeight, FontStretch = Synetors.Controls.FontDefaults.DataLegendFontStretch, FontVariant = Synetors.Controls.FontDefaults.DataLegendFontVariant };
			return _DefaultUnitsTextFont;
		}
		internal FontInfo GetDefaultLabelTextFont()
		{
			if (_DefaultLabelTextFont != null)
				return _DefaultLabelTextFont;

			_DefaultLabelTextFont = new FontInfo { FontFamily = Synetors.Controls.FontDefaults.DataLegendFontFamily, FontSize = Synetors.Controls.FontDefaults.DataLegendFontSize, FontStyle = Synetors.Controls.FontDefaults.DataLegendFontStyle, FontWeight = Synetors.Controls.FontDefaults.DataLegendFontWeight, FontStretch = Synetors.Controls.FontDefaults.DataLegendFontStretch, FontVariant = Synetors.Controls.FontDefaults.DataLegendFontVariant };
			return _DefaultLabelTextFont;
		}


		/// <summary>
		/// Differs from the other defaults only in its weight, which comes from
		/// DataLegendHeaderFontWeight.
		/// </summary>
		internal FontInfo GetDefaultHeaderTextFont()
		{
			if (_DefaultHeaderTextFont != null)
				return _DefaultHeaderTextFont;

			_DefaultHeaderTextFont = new FontInfo { FontFamily = Synetors.Controls.FontDefaults.DataLegendFontFamily, FontSize = Synetors.Controls.FontDefaults.DataLegendFontSize, FontStyle = Synetors.Controls.FontDefaults.DataLegendFontStyle, FontWeight = Synetors.Controls.FontDefaults.DataLegendHeaderFontWeight, FontStretch = Synetors.Controls.FontDefaults.DataLegendFontStretch, FontVariant = Synetors.Controls.FontDefaults.DataLegendFontVariant };
			return _DefaultHeaderTextFont;
		}
		
		internal FontInfo GetDefaultSummaryTextFont()
		{
			if (_DefaultSummaryTextFont != null)
				return _DefaultSummaryTextFont;

			_DefaultSummaryTextFont = new FontInfo { FontFamily = Synetors.Controls.FontDefaults.DataLegendFontFamily, FontSize = Synetors.Controls.FontDefaults.DataLegendFontSize, FontStyle = Synetors.Controls.FontDefaults.DataLegendFontStyle, FontWeight = Synetors.Controls.FontDefaults.DataLegendFontWeight, FontStretch = Synetors.Controls.FontDefaults.DataLegendFontStretch, FontVariant = Synetors.Controls.FontDefaults.DataLegendFontVariant };
			return _DefaultSummaryTextFont;
		}
		
		internal FontInfo GetDefaultGroupTextFont()
		{
			if (_DefaultGroupTextFont != null)
				return _DefaultGroupTextFont;

			_DefaultGroupTextFont = new FontInfo { FontFamily = Synetors.Controls.FontDefaults.DataLegendFontFamily, FontSize = Synetors.Controls.FontDefaults.DataLegendFontSize, FontStyle = Synetors.Controls.FontDefaults.DataLegendFontStyle, FontWeight = Synetors.Controls.FontDefaults.DataLegendFontWeight, FontStretch = Synetors.Controls.FontDefaults.DataLegendFontStretch, FontVariant = Synetors.Controls.FontDefaults.DataLegendFontVariant };
			return _DefaultGroupTextFont;
		}


		
		/// <summary>
		/// Every default brush getter returns the same shared DataLegendFontBrush; nothing is
		/// cached here.
		/// </summary>
		internal System.Windows.Media.Brush GetDefaultValueTextBrush()
		{
			return Synetors.Controls.FontDefaults.DataLegendFontBrush;
		}
		internal System.Windows.Media.Brush GetDefaultUnitsTextBrush()
		{
			return Synetors.Controls.FontDefaults.DataLegendFontBrush;
		}
		internal System.Windows.Media.Brush GetDefaultLabelTextBrush()
		{
			return Synetors.Controls.FontDefaults.DataLegendFontBrush;
		}


		internal System.Windows.Media.Brush GetDefaultTitleTextBrush()
		{
			return Synetors.Controls.FontDefaults.DataLegendFontBrush;
		}
		
		
		internal System.Windows.Media.Brush GetDefaultHeaderTextBrush()
		{
			return Synetors.Controls.FontDefaults.DataLegendFontBrush;
		}
		
		internal System.Windows.Media.Brush GetDefaultSummaryTextBrush()
		{
			return Synetors.Controls.FontDefaults.DataLegendFontBrush;
		}
		
		internal System.Windows.Media.Brush GetDefaultGroupTextBrush()
		{
			return Synetors.Controls.FontDefaults.DataLegendFontBrush;
		}


		/// <summary>
		/// The width and height are ignored; any change simply invalidates the model's measure so
		/// layout runs again.
		/// </summary>
		internal void DesiredSizeChanged(double width, double height)
		{
			
			Model.InvalidateMeasure();
		}

		/// <summary>
		/// No-op; the block and font are not used.
		/// </summary>
		public void EnsureMetrics(TextBlock txtBlock, FontInfo font)
		{
			
		}

		

		/// <summary>
		/// The row start and end hooks do nothing in this view.
		/// </summary>
		public void StartRenderRow()
		{
			
		}
		public void EndRenderRow()
		{
			

		}
		
	}
}
