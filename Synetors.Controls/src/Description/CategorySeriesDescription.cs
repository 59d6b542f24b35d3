using System;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Describes the category series, which represents the formatted data values of categories as markers.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public abstract class CategorySeriesDescription : MarkerSeriesDescription
    {
        /// <summary>
        /// Returns the name of type
        /// </summary>
        public override string Type
        {
            // Every property setter in this class records its own name through MarkDirty, so a
            // host can tell set values apart from defaults. This holds even when the same value is
            // stored again.
            get { return "CategorySeries"; }
        }

		private bool _isCustomCategoryStyleAllowed;
        /// <summary>
        /// Gets or sets a value that determines whether the CategorySeries.AssigningCategoryStyle event fires when the series attempts to apply each new CategoryStyle in its CategorySeries.CategorySeries.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("isCustomCategoryStyleAllowed")]
        public bool IsCustomCategoryStyleAllowed
		{ 
			get { return _isCustomCategoryStyleAllowed; }
			set
			{ 
				_isCustomCategoryStyleAllowed = value;
				this.MarkDirty("IsCustomCategoryStyleAllowed");
			}
		}
		private bool _isCustomCategoryMarkerStyleAllowed;
        /// <summary>
        /// Gets or sets a value that determines whether the CategorySeries.AssigningCategoryMarkerStyle event fires when the series attempts to apply each new CategoryStyle in its CategorySeries.CategorySeries.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("isCustomCategoryMarkerStyleAllowed")]
        public bool IsCustomCategoryMarkerStyleAllowed
		{ 
			get { return _isCustomCategoryMarkerStyleAllowed; }
			set
			{ 
				_isCustomCategoryMarkerStyleAllowed = value;
				this.MarkDirty("IsCustomCategoryMarkerStyleAllowed");
			}
		}
		/// <summary>
		/// Stored as a name rather than an enum; the metadata lists WholeColumn and MatchHeight as
		/// the allowed values.
		/// </summary>
		private string _categoryCollisionMode;
        /// <summary>
        /// Gets or sets the CategoryCollisionMode applied to all CategorySeries.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("categoryCollisionMode")]
        public string CategoryCollisionMode
		{ 
			get { return _categoryCollisionMode; }
			set
			{ 
				_categoryCollisionMode = value;
				this.MarkDirty("CategoryCollisionMode");
			}
		}
		private bool _useHighMarkerFidelity;
        /// <summary>
        /// Gets or sets a value which determines how the chart should render the data markers displayed by this series. The default setting uses low-fidelity markers, which are rendered as small as possible.
        /// high-fidelity markers are rendered consistently and may have mitre joints, while low-fidelity markers may appear thinner or may not have mitre joints due to their small size.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("useHighMarkerFidelity")]
        public bool UseHighMarkerFidelity
		{ 
			get { return _useHighMarkerFidelity; }
			set
			{ 
				_useHighMarkerFidelity = value;
				this.MarkDirty("UseHighMarkerFidelity");
			}
		}
		/// <summary>
		/// Stored as a name; the allowed values are listed under "TransitionInMode@names" in the
		/// metadata.
		/// </summary>
		private string _transitionInMode;
        /// <summary>
        /// Gets or sets the series' TransitionInMode as an illustration of its behavior during its TransitionInProgress.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("transitionInMode")]
        public string TransitionInMode
		{ 
			get { return _transitionInMode; }
			set
			{ 
				_transitionInMode = value;
				this.MarkDirty("TransitionInMode");
			}
		}
		private bool _isTransitionInEnabled;
        /// <summary>
        /// Gets or sets a value which determines whether the transition in effect to apply to all CategorySeriess should play on first render.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("isTransitionInEnabled")]
        public bool IsTransitionInEnabled
		{ 
			get { return _isTransitionInEnabled; }
			set
			{ 
				_isTransitionInEnabled = value;
				this.MarkDirty("IsTransitionInEnabled");
			}
		}
		/// <summary>
		/// Holds a reference to an event handler, not the handler itself; the metadata maps it to
		/// the assigningCategoryStyle event.
		/// </summary>
		private string _assigningCategoryStyle;
        /// <summary>
        /// Called during data rendering to give you the opportunity to define custom rendering style for the individual category of the series.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("assigningCategoryStyleRef")]
        [global::System.Runtime.CompilerServices.NativePropertyAttribute]
        public string AssigningCategoryStyleRef
		{ 
			// The field name drops the Ref suffix, but the name passed to MarkDirty must stay
			// "AssigningCategoryStyleRef" to match the metadata key.
			get { return _assigningCategoryStyle; }
			set
			{ 
				_assigningCategoryStyle = value;
				this.MarkDirty("AssigningCategoryStyleRef");
			}
		}
		private string _assigningCategoryMarkerStyle;
        /// <summary>
        /// Called during data rendering to give you the opportunity to define custom rendering style for the individual category&apos;s data Marker of the series.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("assigningCategoryMarkerStyleRef")]
        [global::System.Runtime.CompilerServices.NativePropertyAttribute]
        public string AssigningCategoryMarkerStyleRef
		{ 
			// As above, the name passed to MarkDirty has to equal the metadata key
			// "AssigningCategoryMarkerStyleRef".
			get { return _assigningCategoryMarkerStyle; }
			set
			{ 
				_assigningCategoryMarkerStyle = value;
				this.MarkDirty("AssigningCategoryMarkerStyleRef");
			}
		}
    }
}
