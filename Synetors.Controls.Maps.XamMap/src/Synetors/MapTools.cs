/*
 * Helpers for map code: a proxy that forwards events to a weakly held instance and unhooks itself
 * once that instance is collected, and overloads that grow a rectangle to enclose points,
 * rectangles or the WorldRect of map elements.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.Maps;

namespace Synetors
{
	/// <summary>
	/// Subscribing EventHandling in place of the instance keeps the event source from holding the
	/// instance alive. The caller sets EventAction to do the work and CleanAction to remove the
	/// subscription.
	/// </summary>
	internal class WeakEventProxy<TInstance, TSource, TEventArgs> where TInstance : class
	{
		#region Members

		private WeakReference _instance;

		#endregion // Members

		#region Properties
		internal Action<TInstance, TSource, TEventArgs> EventAction
		{
			get;
			set;
		}

		/// <summary>
		/// Runs at most once, because Disconnect clears it after calling it, so a second Disconnect
		/// does nothing.
		/// </summary>
		internal Action<WeakEventProxy<TInstance, TSource, TEventArgs>> CleanAction
		{
			get;
			set;
		}
		#endregion // Properties

		#region Constructor
		internal WeakEventProxy( TInstance instance )
		{
			if ( instance == null )
				throw new ArgumentNullException( "instance" );

			this._instance = new WeakReference( instance );
		}
		#endregion // Constructor

		#region Methods
		/// <summary>
		/// Forwards the event together with the live instance. If the instance has been collected,
		/// the proxy disconnects itself, so the first event after collection does the cleanup.
		/// </summary>
		public void EventHandling( TSource source, TEventArgs eventArgs )
		{
			TInstance instance = this._instance.Target as TInstance;

			if ( instance != null )
			{
				if ( this.EventAction != null )
					this.EventAction( instance, source, eventArgs );
			}
			else
			{
				this.Disconnect();
			}
		}

		public void Disconnect()
		{
			if ( this.CleanAction != null )
			{
				this.CleanAction( this );
				this.CleanAction = null;
			}
		} 
		#endregion // Methods
	}

	/// <summary>
	/// Every overload funnels into the two loops that take a selector; the others supply Rect.Empty
	/// as the start, or an identity or WorldRect selector.
	/// </summary>
	internal static class WorldRectangleCalculator
	{
		#region Calculate<tItem>(Rect currentRect,IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle )
		/// <summary>
		/// Rect is a value type, so the unions change only this copy. Starting from Rect.Empty, the
		/// first union yields that item's rectangle, and an empty sequence returns the start
		/// unchanged.
		/// </summary>
		public static Rect Calculate<tItem>( Rect currentRect, IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle )
		{
			foreach ( var item in items )
				currentRect.Union( provideRectangle( item ) );

			return currentRect;
		}
		#endregion // Calculate<tItem>(Rect currentRect,IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle )

		#region Calculate<tItem>(IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle)
		public static Rect Calculate<tItem>( IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle )
		{
			return Calculate( Rect.Empty, items, provideRectangle );
		}
		#endregion // Calculate<tItem>(IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle)

		#region Calculate<tItem>( Rect currentRect, IEnumerable<tItem> items, Func<tItem, Point> providePoint )
		/// <summary>
		/// Example: points (1,2) and (4,6) unioned from Rect.Empty give Rect(1, 2, 3, 4).
		/// </summary>
		public static Rect Calculate<tItem>( Rect currentRect, IEnumerable<tItem> items, Func<tItem, Point> providePoint )
		{
			foreach ( var item in items )
				currentRect.Union( providePoint( item ) );

			return currentRect;
		}
		#endregion // Calculate<tItem>( Rect currentRect, IEnumerable<tItem> items, Func<tItem, Point> providePoint )

		#region Calculate<tItem>( IEnumerable<tItem> items, Func<tItem, Point> providePoint )
		public static Rect Calculate<tItem>( IEnumerable<tItem> items, Func<tItem, Point> providePoint )
		{
			return Calculate( Rect.Empty, items, providePoint );
		}
		#endregion // Calculate<tItem>( IEnumerable<tItem> items, Func<tItem, Point> providePoint )

		#region Calculate(Rect currentRect, IEnumerable<MapElement> items)
		public static Rect Calculate( Rect currentRect, IEnumerable<MapElement> items )
		{
			return Calculate( currentRect, items, m=>m.WorldRect );
		}
		#endregion // Rect Calculate(Rect currentRect, IEnumerable<MapElement> items)

		#region Calculate(Rect currentRect, IEnumerable<Point> items)
		/// <summary>
		/// The lambda p=&gt;p returns a Point, so overload resolution picks the loop with the Point
		/// selector rather than the Rect one.
		/// </summary>
		public static Rect Calculate(Rect currentRect, IEnumerable<Point> items)
		{
			return Calculate( currentRect, items, p=>p );
		} 
		#endregion // Calculate(Rect currentRect, IEnumerable<Point> items)

		#region Calculate(Rect currentRect, IEnumerable<Rect> items)
		public static Rect Calculate(Rect currentRect, IEnumerable<Rect> items)
		{
			return Calculate( currentRect, items, r => r );
		} 
		#endregion // Calculate(Rect currentRect, IEnumerable<Rect> items)
	
		#region Calculate(IEnumerable<MapElement> items)
		public static Rect Calculate(IEnumerable<MapElement> items)
		{
			return Calculate( Rect.Empty, items );
		} 
		#endregion // Calculate(IEnumerable<MapElement> items)

		#region Calculate(IEnumerable<Point> items)
		public static Rect Calculate(IEnumerable<Point> items)
		{
			return Calculate( Rect.Empty, items );
		} 
		#endregion // Calculate(IEnumerable<Point> items)

		#region Calculate(IEnumerable<Rect> items)
		public static Rect Calculate(IEnumerable<Rect> items)
		{
			return Calculate( Rect.Empty, items );
		} 
		#endregion // Calculate(IEnumerable<Rect> items)
	}
}
