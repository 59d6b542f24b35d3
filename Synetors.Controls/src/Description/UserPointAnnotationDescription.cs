using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the 'UserPointAnnotation' type.
	/// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserPointAnnotationDescription : Synetors.Controls.Description.UserBaseAnnotationDescription
	{
		#region Name Constant

		/// <summary>
		/// Represents the type of this description.
		/// </summary>
		public override string Type { get { return "UserPointAnnotation"; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserPointAnnotationDescription"/> class.
		/// </summary>
		public UserPointAnnotationDescription()
			: base()
		{
		}

		#endregion

		#region TargetSeriesRef

		/// <summary>
		/// A name reference to the target series, bound by name the same way as TargetAxisRef.
		/// </summary>
		private string _targetSeriesRef;

		/// <summary>
		/// Gets or sets the 'targetSeriesRef' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("targetSeriesRef")]
		public string TargetSeriesRef
		{
			get
			{
				return this._targetSeriesRef;
			}
			set
			{
				this._targetSeriesRef = value;
				MarkDirty("TargetSeriesRef");
			}
		}

		#endregion

		#region TargetSeriesMatcher

		private Synetors.Controls.Description.SeriesMatcherDescription _targetSeriesMatcher;

		/// <summary>
		/// Gets or sets the 'TargetSeriesMatcher' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("targetSeriesMatcher")]
		public Synetors.Controls.Description.SeriesMatcherDescription TargetSeriesMatcher
		{
			get
			{
				return this._targetSeriesMatcher;
			}
			set
			{
				this._targetSeriesMatcher = value;
				MarkDirty("TargetSeriesMatcher");
			}
		}

		#endregion

		#region XValue

		/// <summary>
		/// X and Y together give the data point in the series' coordinates; both default to 0.
		/// </summary>
		private double _xValue;

		/// <summary>
		/// Gets or sets the 'xValue' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("xValue")]
		public double XValue
		{
			get
			{
				return this._xValue;
			}
			set
			{
				this._xValue = value;
				MarkDirty("XValue");
			}
		}

		#endregion

		#region YValue

		private double _yValue;

		/// <summary>
		/// Gets or sets the 'yValue' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("yValue")]
		public double YValue
		{
			get
			{
				return this._yValue;
			}
			set
			{
				this._yValue = value;
				MarkDirty("YValue");
			}
		}

		#endregion

		#region Marshalling

		[System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;

		[System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "UserPointAnnotation";

		#endregion

	}
}
