/*
 * Holds a projection's ellipsoid settings as two dependency properties kept in step by
 * property-changed callbacks. Setting EllipsoidType builds a new Ellipsoid from it, and setting
 * Ellipsoid then runs the instance Update.
 */
using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Stores information about projection.
	/// </summary>
	public class Geocs : DependencyObject
	{
		/// <summary>
		/// Creates an instance of the Geocs class.
		/// </summary>
		public Geocs()
		{
			// EllipsoidType has not been set yet here, so the Ellipsoid is built from the
			// registered default, GRS1980.
			this.Ellipsoid = new Ellipsoid(this.EllipsoidType);
			this.Update();
		}

		#region EllipsoidType

		/// <summary>
		/// Gets or Sets the EllipsoidType.
		/// </summary>
		public EllipsoidType EllipsoidType
		{
			get
			{
				return (EllipsoidType)GetValue(EllipsoidTypeProperty);
			}
			set
			{
				SetValue(EllipsoidTypeProperty, value);
			}
		}

		/// <summary>
		/// The callback runs only when the effective value changes, so assigning GRS1980 to a fresh
		/// instance keeps the Ellipsoid built by the constructor.
		/// </summary>
		public static readonly DependencyProperty EllipsoidTypeProperty = DependencyProperty.Register("EllipsoidType", typeof(EllipsoidType), typeof(Geocs), new PropertyMetadata(EllipsoidType.GRS1980, UpdateEllipsoidType));

		protected static void UpdateEllipsoidType(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as Geocs).Ellipsoid = new Ellipsoid((EllipsoidType)e.NewValue);
		}

		#endregion EllipsoidType

		#region Ellipsoid

		/// <summary>
		/// Gets or Sets the Ellipsoid.
		/// </summary>
		public Ellipsoid Ellipsoid
		{
			get
			{
				return (Ellipsoid)GetValue(EllipsoidProperty);
			}
			set
			{
				SetValue(EllipsoidProperty, value);
			}
		}

		public static readonly DependencyProperty EllipsoidProperty = DependencyProperty.Register("Ellipsoid", typeof(Ellipsoid), typeof(Geocs), new PropertyMetadata(null, Update));

		#endregion Ellipsoid

		protected static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as Geocs).Update();
		}

		protected void Update()
		{

		}
	}
}
