using System;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Describes the category tool tip layer.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CategoryToolTipLayerDescription : AnnotationLayerDescription
    {
        /// <summary>
        /// Returns the name of type
        /// </summary>
        public override string Type
        {
            // Every setter in this class records its property name through MarkDirty. Those names
            // must match the metadata keys.
            get { return "CategoryToolTipLayer"; }
        }

		/// <summary>
		/// Holds a reference to an axis by name; the metadata marks this entry for name binding.
		/// </summary>
		private string _targetAxisRef;
        /// <summary>
        /// Gets or sets the name of the axis which will be targeted for interpolation.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("targetAxisRef")]
        public string TargetAxisRef
		{ 
			get { return _targetAxisRef; }
			set
			{ 
				_targetAxisRef = value;
				this.MarkDirty("TargetAxisRef");
			}
		}
		private bool _useInterpolation;
        /// <summary>
        /// Gets or sets a boolean value indicating whether to interpolate between data points, or to snap to the closest category value. You specify the target axis by using the TargetAxis property. For example, if you have a column chart and you want to snap to the closest category item value use true. If your'e using a line chart and want the position of the tool tip to vary smoothly based on your position over the chart.
        /// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("useInterpolation")]
        public bool UseInterpolation
		{ 
			get { return _useInterpolation; }
			set
			{ 
				_useInterpolation = value;
				this.MarkDirty("UseInterpolation");
			}
		}
		/// <summary>
		/// Stored as a name; the allowed values are Auto, OutsideStart, InsideStart, InsideEnd and
		/// OutsideEnd.
		/// </summary>
		private string _toolTipPosition;
        /// <summary>
        /// Gets or sets the way that the tooltip should be placed in relation to the mouse location.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("toolTipPosition")]
        public string ToolTipPosition
		{ 
			get { return _toolTipPosition; }
			set
			{ 
				_toolTipPosition = value;
				this.MarkDirty("ToolTipPosition");
			}
		}
		private string _toolTipBackground;
        /// <summary>
        /// Gets or sets a brush which overrides the background of the tooltip.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("toolTipBackground")]
        public string ToolTipBackground
		{ 
			get { return _toolTipBackground; }
			set
			{ 
				_toolTipBackground = value;
				this.MarkDirty("ToolTipBackground");
			}
		}
		private string _toolTipBorderBrush;
        /// <summary>
        /// Gets or sets a brush which overrides the border brush of the tooltip.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("toolTipBorderBrush")]
        public string ToolTipBorderBrush
		{ 
			get { return _toolTipBorderBrush; }
			set
			{ 
				_toolTipBorderBrush = value;
				this.MarkDirty("ToolTipBorderBrush");
			}
		}
		/// <summary>
		/// A thickness in pixels. The default is 0 until it is set, and an unset value can be told
		/// apart from a set 0 only through MarkDirty.
		/// </summary>
		private double _toolTipBorderThickness;
        /// <summary>
        /// Gets or sets the thickness in pixels of the tooltip border.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("toolTipBorderThickness")]
        public double ToolTipBorderThickness
		{ 
			get { return _toolTipBorderThickness; }
			set
			{ 
				_toolTipBorderThickness = value;
				this.MarkDirty("ToolTipBorderThickness");
			}
		}
    }
}
