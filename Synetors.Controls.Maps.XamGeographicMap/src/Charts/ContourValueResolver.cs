using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Synetors.Controls.Charts.Util;
using System.Collections;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// An abstract class that defines rules for resolving contour values.
	/// </summary>
	public abstract class ContourValueResolver : DependencyObject
	{
		/// <summary>
		/// The add and remove accessors retry Delegate.Combine and Delegate.Remove until
		/// CompareExchange succeeds. This way concurrent subscribers do not overwrite each other's
		/// changes.
		/// </summary>
		private EventHandler<EventArgs> _Updated;
		public event EventHandler<EventArgs> Updated
		{
			add
			{
				EventHandler<EventArgs> originalHandler = null;
				EventHandler<EventArgs> handler = _Updated;
				do
				{
					originalHandler = handler;
					EventHandler<EventArgs> newHandler = (EventHandler<EventArgs>)Delegate.Combine(originalHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _Updated, newHandler, originalHandler);
				}
				while (handler != originalHandler);
			}
			remove
			{
				EventHandler<EventArgs> originalHandler = null;
				EventHandler<EventArgs> handler = _Updated;
				do
				{
					originalHandler = handler;
					EventHandler<EventArgs> newHandler = (EventHandler<EventArgs>)Delegate.Remove(originalHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _Updated, newHandler, originalHandler);
				}
				while (handler != originalHandler);
			}
		}

		/// <summary>
		/// Gets the list of contour values based on the corresponding value column.
		/// </summary>
		public abstract IEnumerable<double> GetContourValues(Synetors.IFastItemColumn<double> valueColumn);

		/// <summary>
		/// Called when any property has been updated.
		/// </summary>
		protected virtual void PropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			// Any property change on a resolver raises Updated, which a series can use to
			// recompute its levels.
			if (this._Updated != null)
			{
				this._Updated(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// An implementation of <see cref="ContourValueResolver"/> that generates a fixed number of evenly spaced contour values.
	/// </summary>
	public class LinearContourValueResolver : ContourValueResolver
	{
		public LinearContourValueResolver()
		{
		}

		/// <summary>
		/// Identifies the <see cref="ValueCount" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueCountProperty =
			DependencyProperty.Register("ValueCount", typeof(int), typeof(LinearContourValueResolver), new PropertyMetadata(10,
			(sender, e) => ((LinearContourValueResolver)sender).PropertyUpdated("ValueCount", e.OldValue, e.NewValue)
			));
		private const string ValueCountPropertyName = "ValueCount";

		/// <summary>
		/// Gets or sets the <see cref="ValueCountProperty" /> property. The number of evenly spaced values between the range's minimum and maximum.
		/// </summary>
		public int ValueCount
		{
			get
			{
				return (int)GetValue(ValueCountProperty);
			}
			set
			{
				SetValue(ValueCountProperty, value);
			}
		}
		
		/// <summary>
		/// The levels lie strictly between Minimum and Maximum, leaving out both ends. For example,
		/// Minimum=0, Maximum=10 and ValueCount=4 give 2, 4, 6 and 8. A ValueCount of zero or less
		/// yields no levels.
		/// </summary>
		public override IEnumerable<double> GetContourValues(Synetors.IFastItemColumn<double> valueColumn)
		{
			for (int i = 0; i < this.ValueCount; i++)
			{
				yield return valueColumn.Minimum + ((valueColumn.Maximum - valueColumn.Minimum) * (i + 1) / ((double)this.ValueCount + 1));
			}
		}
	}
}
