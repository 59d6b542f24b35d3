using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a collection of shapefile geocs properties.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// Geographic Coordinate System definition. Used to handle the transformation of the
	/// map's latitude and longitude coordinates from/to pixels. 
	/// Shape file geocs specification can be found here http://www.geocomm.com/.
	/// </p>
	/// </remarks>
	public class Geocs : DependencyObject
	{
		/// <summary>
		/// Creates a new instance of a <b>Geocs</b> class.
		/// </summary>
		public Geocs()
		{
			// A default value fires no change callback, so the Ellipsoid for the default type is
			// built here.
			Ellipsoid = new Ellipsoid(EllipsoidType);
			Update();
		}
        /// <summary>
        /// Identifies the EllipsoidType property.
        /// </summary>
        public static readonly DependencyProperty EllipsoidTypeProperty =
            DependencyProperty.Register("EllipsoidType", typeof(EllipsoidType),
            typeof(Geocs),
            new PropertyMetadata(EllipsoidType.GRS1980, UpdateEllipsoidType));
        /// <summary>
        /// Changing the ellipsoid type builds a new Ellipsoid, which raises the Ellipsoid change
        /// callback in turn.
        /// </summary>
        public EllipsoidType EllipsoidType
        {
            get { return (EllipsoidType)GetValue(EllipsoidTypeProperty); }
            set { SetValue(EllipsoidTypeProperty, value); }
        }
        protected static void UpdateEllipsoidType(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Geocs).Ellipsoid = new Ellipsoid((EllipsoidType)e.NewValue);
        }
        /// <summary>
        /// Identifies the Ellipsoid property.
        /// </summary>
        public static readonly DependencyProperty EllipsoidProperty =
            DependencyProperty.Register("Ellipsoid", typeof(Ellipsoid),
            typeof(Geocs),
            new PropertyMetadata(null, Update));
        public Ellipsoid Ellipsoid
        {
            get { return (Ellipsoid)GetValue(EllipsoidProperty); }
            set { SetValue(EllipsoidProperty, value); }
        }
        protected static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
            { (d as Geocs).Update(); }
        /// <summary>
        /// Called from the constructor and after every Ellipsoid change. Its body is empty, so it
        /// has no effect.
        /// </summary>
        protected void Update()
        {
        }

	}
}
