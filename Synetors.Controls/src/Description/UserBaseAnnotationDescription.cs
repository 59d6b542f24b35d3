using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the 'UserBaseAnnotation' type.
	/// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
	public abstract class UserBaseAnnotationDescription : Description
	{
		#region Name Constant

		/// <summary>
		/// Gets type name.
		/// </summary>
		public virtual string Type { get { return "UserBaseAnnotation"; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserBaseAnnotationDescription"/> class.
		/// </summary>
		public UserBaseAnnotationDescription()
			: base()
		{
		}

		#endregion

		#region Identifier

		/// <summary>
		/// Unlike the subclasses, this class does not override a base Type; it declares Type as
		/// virtual and the derived annotation classes override it.
		/// </summary>
		private string _identifier;

		/// <summary>
		/// Gets or sets the 'identifier' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("identifier")]
		public string Identifier
		{
			get
			{
				return this._identifier;
			}
			set
			{
				this._identifier = value;
				MarkDirty("Identifier");
			}
		}

		#endregion

		#region Label

		private string _label;

		/// <summary>
		/// Gets or sets the 'label' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("label")]
		public string Label
		{
			get
			{
				return this._label;
			}
			set
			{
				this._label = value;
				MarkDirty("Label");
			}
		}

		#endregion

		#region AnnotationData

		private string _annotationData;

		/// <summary>
		/// Gets or sets the 'annotationData' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("annotationData")]
		public string AnnotationData
		{
			get
			{
				return this._annotationData;
			}
			set
			{
				this._annotationData = value;
				MarkDirty("AnnotationData");
			}
		}

		#endregion

		#region IsVisible

		/// <summary>
		/// Defaults to false, so a newly built description is hidden unless IsVisible is set.
		/// </summary>
		private bool _isVisible;

		/// <summary>
		/// Gets or sets the 'isVisible' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("isVisible")]
		public bool IsVisible
		{
			get
			{
				return this._isVisible;
			}
			set
			{
				this._isVisible = value;
				MarkDirty("IsVisible");
			}
		}

		#endregion

		#region LabelColor

		/// <summary>
		/// Colour values are kept as strings, and the metadata types them as "Brush" so that the
		/// consumer converts them.
		/// </summary>
		private string _labelColor;

		/// <summary>
		/// Gets or sets the 'labelColor' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("labelColor")]
		public string LabelColor
		{
			get
			{
				return this._labelColor;
			}
			set
			{
				this._labelColor = value;
				MarkDirty("LabelColor");
			}
		}

		#endregion

		#region LabelBackground

		private string _labelBackground;

		/// <summary>
		/// Gets or sets the 'labelBackground' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("labelBackground")]
		public string LabelBackground
		{
			get
			{
				return this._labelBackground;
			}
			set
			{
				this._labelBackground = value;
				MarkDirty("LabelBackground");
			}
		}

		#endregion

		#region LabelBorderColor

		private string _labelBorderColor;

		/// <summary>
		/// Gets or sets the 'labelBorderColor' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("labelBorderColor")]
		public string LabelBorderColor
		{
			get
			{
				return this._labelBorderColor;
			}
			set
			{
				this._labelBorderColor = value;
				MarkDirty("LabelBorderColor");
			}
		}

		#endregion

		#region LabelBorderThickness

		/// <summary>
		/// All numeric styling values default to 0 until they are set.
		/// </summary>
		private double _labelBorderThickness;

		/// <summary>
		/// Gets or sets the 'labelBorderThickness' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("labelBorderThickness")]
		public double LabelBorderThickness
		{
			get
			{
				return this._labelBorderThickness;
			}
			set
			{
				this._labelBorderThickness = value;
				MarkDirty("LabelBorderThickness");
			}
		}

		#endregion

		#region LabelBorderRadius

		private double _labelBorderRadius;

		/// <summary>
		/// Gets or sets the 'labelBorderRadius' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("labelBorderRadius")]
		public double LabelBorderRadius
		{
			get
			{
				return this._labelBorderRadius;
			}
			set
			{
				this._labelBorderRadius = value;
				MarkDirty("LabelBorderRadius");
			}
		}

		#endregion

		#region LabelPadding

		private double _labelPadding;

		/// <summary>
		/// Gets or sets the 'labelPadding' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("labelPadding")]
		public double LabelPadding
		{
			get
			{
				return this._labelPadding;
			}
			set
			{
				this._labelPadding = value;
				MarkDirty("LabelPadding");
			}
		}

		#endregion

		#region BadgeVisible

		/// <summary>
		/// Defaults to false, which leaves the badge styling below with no visible effect until it
		/// is set.
		/// </summary>
		private bool _badgeVisible;

		/// <summary>
		/// Gets or sets the 'badgeVisible' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeVisible")]
		public bool BadgeVisible
		{
			get
			{
				return this._badgeVisible;
			}
			set
			{
				this._badgeVisible = value;
				MarkDirty("BadgeVisible");
			}
		}

		#endregion

		#region BadgeBackground

		private string _badgeBackground;

		/// <summary>
		/// Gets or sets the 'badgeBackground' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeBackground")]
		public string BadgeBackground
		{
			get
			{
				return this._badgeBackground;
			}
			set
			{
				this._badgeBackground = value;
				MarkDirty("BadgeBackground");
			}
		}

		#endregion

		#region BadgeOutline

		private string _badgeOutline;

		/// <summary>
		/// Gets or sets the 'badgeOutline' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeOutline")]
		public string BadgeOutline
		{
			get
			{
				return this._badgeOutline;
			}
			set
			{
				this._badgeOutline = value;
				MarkDirty("BadgeOutline");
			}
		}

		#endregion

		#region BadgeThickness

		private double _badgeThickness;

		/// <summary>
		/// Gets or sets the 'badgeThickness' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeThickness")]
		public double BadgeThickness
		{
			get
			{
				return this._badgeThickness;
			}
			set
			{
				this._badgeThickness = value;
				MarkDirty("BadgeThickness");
			}
		}

		#endregion

		#region BadgeSize

		private double _badgeSize;

		/// <summary>
		/// Gets or sets the 'badgeSize' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeSize")]
		public double BadgeSize
		{
			get
			{
				return this._badgeSize;
			}
			set
			{
				this._badgeSize = value;
				MarkDirty("BadgeSize");
			}
		}

		#endregion

		#region BadgeCornerRadius

		private double _badgeCornerRadius;

		/// <summary>
		/// Gets or sets the 'badgeCornerRadius' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeCornerRadius")]
		public double BadgeCornerRadius
		{
			get
			{
				return this._badgeCornerRadius;
			}
			set
			{
				this._badgeCornerRadius = value;
				MarkDirty("BadgeCornerRadius");
			}
		}

		#endregion

		#region BadgeMargin

		private double _badgeMargin;

		/// <summary>
		/// Gets or sets the 'badgeMargin' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeMargin")]
		public double BadgeMargin
		{
			get
			{
				return this._badgeMargin;
			}
			set
			{
				this._badgeMargin = value;
				MarkDirty("BadgeMargin");
			}
		}

		#endregion

		#region BadgeImagePath

		/// <summary>
		/// Stored as a plain string; it is not checked or resolved here.
		/// </summary>
		private string _badgeImagePath;

		/// <summary>
		/// Gets or sets the 'badgeImagePath' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("badgeImagePath")]
		public string BadgeImagePath
		{
			get
			{
				return this._badgeImagePath;
			}
			set
			{
				this._badgeImagePath = value;
				MarkDirty("BadgeImagePath");
			}
		}

		#endregion

		#region IsPillShaped

		private bool _isPillShaped;

		/// <summary>
		/// Gets or sets the 'isPillShaped' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("isPillShaped")]
		public bool IsPillShaped
		{
			get
			{
				return this._isPillShaped;
			}
			set
			{
				this._isPillShaped = value;
				MarkDirty("IsPillShaped");
			}
		}

		#endregion

		#region Marshalling

		/// <summary>
		/// The by-value marker is also recorded as a "__marshalByValue" metadata key typed as
		/// Boolean.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;

		[System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "UserBaseAnnotation";

		#endregion

	}
}
