// A stand-in for the suite's range slider (XamSlider), written from the members the property
// grid's gradient editor (163 PropertyGridBrushEditorControl) calls: a slider holds thumbs with
// values, one of them active, and reports thumb value changes. It has no template, so it renders
// nothing and no track is clicked.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Editors
{
	public class TrackClickEventArgs<T> : EventArgs
	{
		public TrackClickEventArgs(T value)
		{
			this.Value = value;
		}

		public T Value { get; private set; }
	}

	public class ThumbValueChangedEventArgs<T> : EventArgs
	{
	}

	public class XamSliderThumb<T> : Control
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(T), typeof(XamSliderThumb<T>), new PropertyMetadata(default(T), OnValueChanged));

		public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive",
			typeof(bool), typeof(XamSliderThumb<T>), new PropertyMetadata(false, OnIsActiveChanged));

		public T Value
		{
			get { return (T)this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		public bool IsActive
		{
			get { return (bool)this.GetValue(IsActiveProperty); }
			set { this.SetValue(IsActiveProperty, value); }
		}

		public Brush TrackFillBrush { get; set; }

		public DataTemplate ToolTipTemplate { get; set; }

		public Visibility ToolTipVisibility { get; set; }

		internal XamRangeSlider<T> Owner { get; set; }

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSliderThumb<T> thumb = (XamSliderThumb<T>)d;
			if (thumb.Owner != null)
				thumb.Owner.OnThumbValueChanged(new ThumbValueChangedEventArgs<T>());
		}

		private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSliderThumb<T> thumb = (XamSliderThumb<T>)d;
			if (thumb.Owner == null)
				return;

			if ((bool)e.NewValue)
				thumb.Owner.ActiveThumb = thumb;
			else if (thumb.Owner.ActiveThumb == thumb)
				thumb.Owner.ActiveThumb = null;
		}
	}

	public class XamSliderNumericThumb : XamSliderThumb<double>
	{
	}

	/// <summary>
	/// A slider with several thumbs; at most one is active.
	/// </summary>
	public class XamRangeSlider<T> : Control
	{
		public static readonly DependencyProperty ActiveThumbProperty = DependencyProperty.Register("ActiveThumb",
			typeof(XamSliderThumb<T>), typeof(XamRangeSlider<T>), new PropertyMetadata(null, OnActiveThumbChanged));

		public static readonly DependencyProperty ThumbStyleProperty = DependencyProperty.Register("ThumbStyle",
			typeof(Style), typeof(XamRangeSlider<T>), new PropertyMetadata(null));

		public XamRangeSlider()
		{
			this.Thumbs = new ObservableCollection<XamSliderThumb<T>>();
			this.Thumbs.CollectionChanged += this.OnThumbsChanged;
		}

		/// <summary>
		/// This event is declared but never raised in this stub, since it draws no track, unlike
		/// the suite's slider, which raises it when the track is clicked.
		/// </summary>
		public event EventHandler<TrackClickEventArgs<T>> TrackClick;

		public event EventHandler<ThumbValueChangedEventArgs<T>> ThumbValueChanged;

		public ObservableCollection<XamSliderThumb<T>> Thumbs { get; private set; }

		public XamSliderThumb<T> ActiveThumb
		{
			get { return (XamSliderThumb<T>)this.GetValue(ActiveThumbProperty); }
			set { this.SetValue(ActiveThumbProperty, value); }
		}

		public Style ThumbStyle
		{
			get { return (Style)this.GetValue(ThumbStyleProperty); }
			set { this.SetValue(ThumbStyleProperty, value); }
		}

		internal void OnThumbValueChanged(ThumbValueChangedEventArgs<T> args)
		{
			EventHandler<ThumbValueChangedEventArgs<T>> handler = this.ThumbValueChanged;
			if (handler != null)
				handler(this, args);
		}

		private void OnThumbsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (XamSliderThumb<T> thumb in e.OldItems)
				{
					thumb.Owner = null;
					if (this.ActiveThumb == thumb)
						this.ActiveThumb = null;
				}
			}

			if (e.NewItems != null)
			{
				foreach (XamSliderThumb<T> thumb in e.NewItems)
				{
					thumb.Owner = this;
					if (thumb.IsActive)
						this.ActiveThumb = thumb;
				}
			}
		}

		private static void OnActiveThumbChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSliderThumb<T> oldThumb = e.OldValue as XamSliderThumb<T>;
			if (oldThumb != null)
				oldThumb.IsActive = false;

			XamSliderThumb<T> newThumb = e.NewValue as XamSliderThumb<T>;
			if (newThumb != null)
				newThumb.IsActive = true;
		}
	}

	public class XamNumericRangeSlider : XamRangeSlider<double>
	{
	}
}
