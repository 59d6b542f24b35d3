using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A serialized Rect.
	/// </summary>
	public class RectDescription : Description
	{
		/// <summary>
		/// The left.
		/// </summary>
		[NativeProperty]
		[ClientName( "left" )]
		public double Left
		{
			get;
			set;
		}

		/// <summary>
		/// The top.
		/// </summary>
		[NativeProperty]
		[ClientName( "top" )]
		public double Top
		{
			get;
			set;
		}

		/// <summary>
		/// The width
		/// </summary>
		[NativeProperty]
		[ClientName( "width" )]
		public double Width
		{
			get;
			set;
		}

		/// <summary>
		/// The height
		/// </summary>
		[NativeProperty]
		[ClientName( "height" )]
		public double Height
		{
			get;
			set;
		}

		/// <summary>
		/// Overidden <see cref="Object.Equals(object)"/>.
		/// </summary>
		public override bool Equals( object other )
		{
			// Null and objects that are not rectangles go to the base comparison. Two rectangles
			// are equal only when all four doubles match exactly. A NaN in any field makes the
			// rectangle unequal, even to itself, and 0.1 + 0.2 does not equal 0.3.
			if ( other == null || !( other is RectDescription ) )
				return base.Equals( other );

			RectDescription otherDecription = ( RectDescription )other;
			return Left == otherDecription.Left
				&& Top == otherDecription.Top
				&& Width == otherDecription.Width
				&& Height == otherDecription.Height;
		}
	}
}
