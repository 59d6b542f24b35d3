using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A serialized Point.
	/// </summary>
	public class PointDescription : Description
	{
		/// <summary>
		/// The X.
		/// </summary>
		[NativeProperty]
		[ClientName("x")]
		public double X
		{
			get;
			set;
		}

		/// <summary>
		/// The Y.
		/// </summary>
		[NativeProperty]
		[ClientName("y")]
		public double Y
		{
			get;
			set;
		}

		/// <summary>
		/// Overidden <see cref="Object.Equals(object)"/>.
		/// </summary>
		public override bool Equals( object other )
		{
			// Null and objects that are not points go to the base comparison. Two points are equal
			// only when X and Y match exactly, so a NaN coordinate never matches, even itself.
			if ( other == null || !( other is PointDescription ) )
				return base.Equals( other );

			PointDescription otherDecription = ( PointDescription )other;
			return X == otherDecription.X
				&& Y == otherDecription.Y;
		}
	}
}
