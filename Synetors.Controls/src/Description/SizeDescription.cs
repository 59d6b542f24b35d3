using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A serialized Size.
	/// </summary>
	public class SizeDescription : Description
	{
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
			// Null and objects that are not sizes go to the base comparison. Two sizes are equal
			// only when both doubles match exactly, so a NaN width never matches, even itself.
			if ( other == null || !( other is SizeDescription ) )
				return base.Equals( other );

			SizeDescription otherDecription = ( SizeDescription )other;
			return Width == otherDecription.Width
				&& Height == otherDecription.Height;
		}
	}
}
