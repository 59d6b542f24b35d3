using System;
using System.Linq;
using System.Windows;
using Synetors.Controls.Charts.Util;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Synetors.Controls.Primitives;
using Synetors.Shared;
using Synetors.Collections;
using Synetors.Math;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;

namespace Synetors.Controls.Charts 
{
	/// <summary>
	/// Abstract base class for xamDataChart series whose views are shapes that map to items in the
	/// data source.
	/// 
	/// Though it is public to allow other packages to derive from it, this series type is
	/// not intended to be created directly as it does not define concrete rendering behavior.
	/// Instead you should use one of the concrete derivatives, such as the PolygonSeries.
	/// </summary>
	[TSImportModule( "igniteui-core/InvalidOperationException", "InvalidOperationException" )]
	[HybridJavaSuppressWidget]
	public abstract partial class ShapeSeriesBase : Series, ISupportsFillScale
	{
		#region Constructor
		/// <summary>
		/// Constructor for internal use only
		/// </summary>
		public ShapeSeriesBase( )
		{
			// The render manager is created before anything else so later property callbacks that
			// reach the render path find it in place.
			this.RenderManager = new ShapeSeriesRenderManager( );
			// The cached resolution starts equal to the property default, since the change
			// callback only refreshes it when the value changes.
			this.ShapeFilterResolutionCached = this.ShapeFilterResolution;
			// An empty clip rect means no clipper is built in RenderWithView until the view
			// supplies one.
			this.ClipRect = Rect.Empty;
		}
		#endregion //Constructor

		#region Method Overrides

		#region ClearAxes

		/// <summary>
		/// Derived classes should override this method to clear itself from being associated 
		/// with any axes. As a rule, any implementation of this method should call its base first 
		/// to ensure all base class functionality has executed first.
		/// </summary>
		protected internal override void ClearAxes()
		{
			// Base clearing runs first, as the summary requires, before the axis properties are
			// nulled; nulling them raises XAxis and YAxis changes that deregister this series from
			// the old axes.
			base.ClearAxes();
			this.XAxis = null;
			this.YAxis = null;
		}
		#endregion //ClearAxes

		#region GetAxes

		/// <summary>
		/// Return an array of axes associated with this element
		/// </summary>
		/// <returns>Returns an array of axes associated with this element</returns>
		public override Axis[] GetAxes()
		{
			// The array always has two entries, and either may be null when no axis is assigned.
			return new Axis[ ] { this.XAxis, this.YAxis };
		}
		#endregion //GetAxes

		#region GetItemValue

		/// <summary>
		/// Returns the value of a property on an item in the data source if it is implemented as a dependency property.
		/// </summary>
		/// <param name="item">The item instance on which to retrieve a value.</param>
		/// <param name="memberPathName">The name of the property whose value to retrieve.</param>
		/// <returns>An object with the value of the requested property.</returns>
		public override object GetItemValue( object item, string memberPathName )
		{
			// Only the shape member path is resolved here; any other path yields null rather than
			// falling back to the base class.
			if ( this.ResolveMemberPath( memberPathName ) == ShapeMemberPathPropertyName )
				return GetItemValueByMemberPath( item, memberPathName, this.ShapeMemberPath );

			return null;
		}
		#endregion //GetItemValue

		#region GetMemberPathValue
		/// <summary>
		/// Returns the value of the given member path as defined on this <see cref="Series"/>.
		/// </summary>
		/// <param name="memberPathName">Name of the series member path property.</param>
		/// <returns>
		/// The value of the specified member path assigned to this <see cref="Series"/>, 
		/// or null if it is not defined.
		/// </returns>
		///	<remarks>
		///	<para class="note"><b>Note:</b> The getter of the corresponding <code><i>{memberPath}</i>MemberPath</code> property is
		///	a specific implementation of this method for a given member path.</para>
		///	</remarks>
		public override string GetMemberPathValue( string memberPathName )
		{
			// Unlike GetItemValue, paths other than the shape path are handed to the base class.
			if ( this.ResolveMemberPath( memberPathName ) == ShapeMemberPathPropertyName )
				return this.ShapeMemberPath;
			else
				return base.GetMemberPathValue( memberPathName );
		}
		#endregion //GetMemberPathValue

		#endregion // Method Overrides
	}
}
