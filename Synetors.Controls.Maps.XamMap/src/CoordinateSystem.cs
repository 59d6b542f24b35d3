namespace Synetors.Controls.Maps
{
    using System;
    using System.Windows;

    /// <summary>
    /// Represents a map coordinate system.
    /// </summary>
    public class CoordinateSystem : DependencyObject
    {
        /// <summary>
        /// Offsets in the projection's base length, i.e. FalseEasting/FalseNorthing times
        /// Unit.Size, so FalseEasting 500 with Unit.Size 1000 gives 500000. Only Update() refreshes
        /// them.
        /// </summary>
        private double e0;
        private double n0;

        /// <summary>
        /// Identifies the UnitType dependency property.
        /// </summary>
        public static readonly DependencyProperty UnitTypeProperty = DependencyProperty.Register(
            "UnitType", 
            typeof(LinearUnitType), 
            typeof(CoordinateSystem),
            new PropertyMetadata(LinearUnitType.M, UpdateUnitType));

        /// <summary>
        /// Identifies the Unit dependency property.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
            "Unit", 
            typeof(UltraUnit), 
            typeof(CoordinateSystem),
            new PropertyMetadata(LinearUnitUtil.GetUnit(LinearUnitType.M), Update));

        /// <summary>
        /// Identifies the Geocs dependency property.
        /// </summary>
        public static readonly DependencyProperty GeocsProperty = DependencyProperty.Register(
            "Geocs",
            typeof(Geocs),
            typeof(CoordinateSystem),
            new PropertyMetadata(null, OnGeocsChanged));

        /// <summary>
        /// Identifies the Projection dependency property.
        /// </summary>
        public static readonly DependencyProperty ProjectionProperty = DependencyProperty.Register(
            "Projection", 
            typeof(Projection), 
            typeof(CoordinateSystem),
            new PropertyMetadata(null, Update));

        /// <summary>
        /// Identifies the FalseEasting dependency property.
        /// </summary>
        public static readonly DependencyProperty FalseEastingProperty = DependencyProperty.Register(
            "FalseEasting", 
            typeof(double), 
            typeof(CoordinateSystem),
            new PropertyMetadata(0d, Update));

        /// <summary>
        /// Identifies the FalseNorthing dependency property.
        /// </summary>
        public static readonly DependencyProperty FalseNorthingProperty = DependencyProperty.Register(
            "FalseNorthing", 
            typeof(double), 
            typeof(CoordinateSystem),
            new PropertyMetadata(0d, Update));

        /// <summary>
        /// Initializes a new instance of the CoordinateSystem class.
        /// </summary>
		public CoordinateSystem()
        {
            // InnerGeocs gets a default before the first Update(), so a Projection assigned later
            // still receives an ellipsoid type even though the Geocs property itself stays null.
            this.InnerGeocs = new Geocs();
            this.Update();
        }

        /// <summary>
        /// Gets or sets the UnitType.
        /// </summary>
        public LinearUnitType UnitType
        {
            get
            {
                return (LinearUnitType)this.GetValue(UnitTypeProperty);
            }

            set
            {
                this.SetValue(UnitTypeProperty, value);
            }
        }

        /// <summary>
        /// Callback for unit type property
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">EventArgs</param>
        protected static void UpdateUnitType(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CoordinateSystem).Unit = LinearUnitUtil.GetUnit((LinearUnitType)e.NewValue);
        }

        /// <summary>
        /// Gets the Unit.
        /// </summary>
        public UltraUnit Unit
        {
            get
            {
                return (UltraUnit)this.GetValue(UnitProperty);
            }

            // UpdateUnitType also writes this property, and its callback runs Update(), so
            // changing UnitType recomputes e0 and n0. Setting Unit directly leaves UnitType
            // unchanged, so the two can disagree.
            set
            {
                this.SetValue(UnitProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Geocs.
        /// </summary>
        public Geocs Geocs
        {
            get
            {
                return (Geocs)this.GetValue(GeocsProperty);
            }

            set
            {
                this.SetValue(GeocsProperty, value);
            }
        }

        private static void OnGeocsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CoordinateSystem)d).OnGeocsChanged((Geocs)e.OldValue, (Geocs)e.NewValue);
        }

        private void OnGeocsChanged(Geocs oldValue, Geocs newValue)
        {
            // A null Geocs makes InnerGeocs null too. Update() then stops pushing an ellipsoid,
            // and the Projection keeps its last EllipsoidType.
            this.InnerGeocs = newValue;
            this.Update();
        }

        /// <summary>
        /// Gets or sets the Projection.
        /// </summary>
        public Projection Projection
        {
            get
            {
                return (Projection)this.GetValue(ProjectionProperty);
            }

            set
            {
                this.SetValue(ProjectionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the FalseEasting.
        /// </summary>
        public double FalseEasting
        {
            get
            {
                return (double)this.GetValue(FalseEastingProperty);
            }

            set
            {
                this.SetValue(FalseEastingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the FalseNorthing.
        /// </summary>
        public double FalseNorthing
        {
            get
            {
                return (double)this.GetValue(FalseNorthingProperty);
            }

            set
            {
                this.SetValue(FalseNorthingProperty, value);
            }
        }

        private Geocs InnerGeocs { get; set; }

        /// <summary>
        /// Callback for update method
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        protected static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CoordinateSystem).Update();
        }

        /// <summary>
        /// Update method
        /// </summary>
        protected void Update()
        {            
            if (this.Projection != null && this.InnerGeocs != null)
            {
                // Runs on every property change here, so any EllipsoidType set directly on the
                // Projection is overwritten by the Geocs one.
                this.Projection.EllipsoidType = this.InnerGeocs.EllipsoidType;
            }

            // With a null Unit, e0 and n0 keep their previous values.
            if (this.Unit != null)
            {
                this.e0 = this.FalseEasting * this.Unit.Size;
                this.n0 = this.FalseNorthing * this.Unit.Size;
            }
        }

        /// <summary>
        /// Projects geodetic coordinates to cartesian
        /// </summary>
        /// <param name="geodetic">geodetic point</param>
        /// <returns>cartesian point</returns>
        public Point ProjectToMap(Point geodetic)
        {
            // Applies Project first (offset and unit scaling), then RealToMap. This needs a
            // non-null Projection, unlike Project, which falls back to identity.
            return Projection.RealToMap(this.Project(geodetic));
        }

        /// <summary>
        /// Unprojects cartesian coordinates to geodetic
        /// </summary>
        /// <param name="cartesian">cartesian point</param>
        /// <returns>geodetic point</returns>
        public Point UnprojectFromMap(Point cartesian)
        {
            // Reverse order of ProjectToMap: MapToReal first, then Unproject.
            return this.Unproject(Projection.MapToReal(cartesian));            
        }

        /// <summary>
        /// Projects geodetic coordinates to cartesian
        /// </summary>
        /// <param name="geodetic">geodetic point</param>
        /// <returns>cartesian point</returns>
        public Point Project(Point geodetic)
        {
            // Without a Projection, the input degrees pass through unchanged and are then offset
            // and scaled as if they were lengths.
            var result = this.Projection != null ? this.Projection.Project(geodetic) : geodetic;
            // The offset is added in base length before dividing by the unit, e.g. projected X
            // 1000, e0 500, Unit.Size 1000 gives (1000 + 500) / 1000 = 1.5.
            result.X = (result.X + this.e0) / Unit.Size;
            result.Y = (result.Y + this.n0) / Unit.Size;

            return result;
        }

        /// <summary>
        /// Unprojects cartesian coordinates to geodetic
        /// </summary>
        /// <param name="cartesian">cartesian point</param>
        /// <returns>geodetic point</returns>
        public Point Unproject(Point cartesian)
        {
            // Exact inverse of Project, in reverse order: scale back to base length, then remove
            // the offset, and only then unproject.
            cartesian.X = (cartesian.X * Unit.Size) - this.e0;
            cartesian.Y = (cartesian.Y * Unit.Size) - this.n0;

            // Matches Project's pass-through when no Projection is set.
            if (this.Projection == null)
            {
                return cartesian;
            }

            return this.Projection.Unproject(cartesian);
        }
    }
}
