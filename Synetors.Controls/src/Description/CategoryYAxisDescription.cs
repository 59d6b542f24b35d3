using System;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Describes a category y axis.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CategoryYAxisDescription : CategoryAxisBaseDescription
    {
        /// <summary>
        /// Returns the name of type
        /// </summary>
        public override string Type
        {
            // Has the same properties as CategoryXAxisDescription, in a different order. Each
            // setter marks its own name dirty.
            get { return "CategoryYAxis"; }
        }

		/// <summary>
		/// The numeric properties default to 0 until they are set. Only the dirty mark shows
		/// whether 0 was chosen or left unset.
		/// </summary>
		private double _interval;
        /// <summary>
        /// Gets or sets the distance between tick marks on the axis.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("interval")]
        public double Interval
		{ 
			get { return _interval; }
			set
			{ 
				_interval = value;
				this.MarkDirty("Interval");
			}
		}
		/// <summary>
		/// This is settable like the other properties, and setting it also marks it dirty.
		/// </summary>
		private double _actualInterval;
        /// <summary>
        /// Gets the actual Interval of the axis.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("actualInterval")]
        public double ActualInterval
		{ 
			get { return _actualInterval; }
			set
			{ 
				_actualInterval = value;
				this.MarkDirty("ActualInterval");
			}
		}
		private double _minorInterval;
        /// <summary>
        /// Gets or sets the distance between minor tick marks on the axis.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("minorInterval")]
        public double MinorInterval
		{ 
			get { return _minorInterval; }
			set
			{ 
				_minorInterval = value;
				this.MarkDirty("MinorInterval");
			}
		}
		private double _actualMinorInterval;
        /// <summary>
        /// Gets the actual interval between the minor tick marks on the axis.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("actualMinorInterval")]
        public double ActualMinorInterval
		{ 
			get { return _actualMinorInterval; }
			set
			{ 
				_actualMinorInterval = value;
				this.MarkDirty("ActualMinorInterval");
			}
		}
		private double _companionAxisInterval;
        /// <summary>
        /// Gets or sets the interval between CompanionAxis values at which tick marks appear.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("companionAxisInterval")]
        public double CompanionAxisInterval
		{ 
			get { return _companionAxisInterval; }
			set
			{ 
				_companionAxisInterval = value;
				this.MarkDirty("CompanionAxisInterval");
			}
		}
		private double _companionAxisMinorInterval;
        /// <summary>
        /// Gets or sets the interval between minor CompanionAxis values at which minor tick marks appear.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("companionAxisMinorInterval")]
        public double CompanionAxisMinorInterval
		{ 
			get { return _companionAxisMinorInterval; }
			set
			{ 
				_companionAxisMinorInterval = value;
				this.MarkDirty("CompanionAxisMinorInterval");
			}
		}
		private double _zoomMaximumCategoryRange;
        /// <summary>
        /// Gets or sets the maximum category range to which the user can zoom the axis when using mouse zooming.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("zoomMaximumCategoryRange")]
        public double ZoomMaximumCategoryRange
		{ 
			get { return _zoomMaximumCategoryRange; }
			set
			{ 
				_zoomMaximumCategoryRange = value;
				this.MarkDirty("ZoomMaximumCategoryRange");
			}
		}
		private double _zoomMaximumItemSpan;
        /// <summary>
        /// Gets or sets the maximum item span to which the user can zoom the axis when using mouse zooming.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("zoomMaximumItemSpan")]
        public double ZoomMaximumItemSpan
		{ 
			get { return _zoomMaximumItemSpan; }
			set
			{ 
				_zoomMaximumItemSpan = value;
				this.MarkDirty("ZoomMaximumItemSpan");
			}
		}
		private double _zoomToCategoryRange;
        /// <summary>
        /// Gets or sets the category range to which the axis will be zoomed if ZoomToCategoryStart is set.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("zoomToCategoryRange")]
        public double ZoomToCategoryRange
		{ 
			get { return _zoomToCategoryRange; }
			set
			{ 
				_zoomToCategoryRange = value;
				this.MarkDirty("ZoomToCategoryRange");
			}
		}
		private double _zoomToCategoryStart;
        /// <summary>
        /// Gets or sets the category at which to start when performing a zoom action via ZoomTo().
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("zoomToCategoryStart")]
        public double ZoomToCategoryStart
		{ 
			get { return _zoomToCategoryStart; }
			set
			{ 
				_zoomToCategoryStart = value;
				this.MarkDirty("ZoomToCategoryStart");
			}
		}
		private double _zoomToItemSpan;
        /// <summary>
        /// Gets or sets the item span to which the axis will be zoomed if ZoomToCategoryStart is set.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("zoomToItemSpan")]
        public double ZoomToItemSpan
		{ 
			get { return _zoomToItemSpan; }
			set
			{ 
				_zoomToItemSpan = value;
				this.MarkDirty("ZoomToItemSpan");
			}
		}
		/// <summary>
		/// The field name drops the Ref suffix, but MarkDirty receives "ActualIntervalChangeRef",
		/// which is the metadata key.
		/// </summary>
		private string _ActualIntervalChange;
        /// <summary>
        /// Occurs when the ActualInterval property changes
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualIntervalChangeRef")]
        [global::System.Runtime.CompilerServices.NativePropertyAttribute]
        public string ActualIntervalChangeRef
		{ 
			get { return _ActualIntervalChange; }
			set
			{ 
				_ActualIntervalChange = value;
				this.MarkDirty("ActualIntervalChangeRef");
			}
		}
		/// <summary>
		/// MarkDirty receives "ActualMinorIntervalChangeRef", matching the metadata key that maps
		/// to actualMinorIntervalChange.
		/// </summary>
		private string _ActualMinorIntervalChange;
        /// <summary>
        /// Occurs when the ActualMinorInterval property changes
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("actualMinorIntervalChangeRef")]
        [global::System.Runtime.CompilerServices.NativePropertyAttribute]
        public string ActualMinorIntervalChangeRef
		{ 
			get { return _ActualMinorIntervalChange; }
			set
			{ 
				_ActualMinorIntervalChange = value;
				this.MarkDirty("ActualMinorIntervalChangeRef");
			}
		}
    }
}
