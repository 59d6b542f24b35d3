using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the 'UserAxisAnnotation' type.
	/// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserAxisAnnotationDescription : Synetors.Controls.Description.UserBaseAnnotationDescription
	{
		#region Name Constant

		/// <summary>
		/// Represents the type of this description.
		/// </summary>
		public override string Type { get { return "UserAxisAnnotation"; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserAxisAnnotationDescription"/> class.
		/// </summary>
		public UserAxisAnnotationDescription()
			: base()
		{
		}

		#endregion

		#region TargetAxisRef

		/// <summary>
		/// A name reference to the target axis; the metadata marks it for name binding so a
		/// producer can resolve it to an axis.
		/// </summary>
		private string _targetAxisRef;

		/// <summary>
		/// Gets or sets the 'targetAxisRef' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("targetAxisRef")]
		public string TargetAxisRef
		{
			get
			{
				return this._targetAxisRef;
			}
			set
			{
				this._targetAxisRef = value;
				MarkDirty("TargetAxisRef");
			}
		}

		#endregion

		#region TargetAxisMatcher

		/// <summary>
		/// A matcher description that is an alternative way to pick the target axis when no name
		/// reference is used.
		/// </summary>
		private Synetors.Controls.Description.AxisMatcherDescription _targetAxisMatcher;

		/// <summary>
		/// Gets or sets the 'TargetAxisMatcher' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("targetAxisMatcher")]
		public Synetors.Controls.Description.AxisMatcherDescription TargetAxisMatcher
		{
			get
			{
				return this._targetAxisMatcher;
			}
			set
			{
				this._targetAxisMatcher = value;
				MarkDirty("TargetAxisMatcher");
			}
		}

		#endregion

		#region Value

		/// <summary>
		/// Position on the target axis, in that axis' units; defaults to 0.
		/// </summary>
		private double _value;

		/// <summary>
		/// Gets or sets the 'value' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("value")]
		public double Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				MarkDirty("Value");
			}
		}

		#endregion

		#region Marshalling

		/// <summary>
		/// A static flag read by name, so its identifier must stay as it is; it asks for the
		/// description to be passed by value.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;

		/// <summary>
		/// The alias under which the by-value copy is identified; it equals the Type string.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "UserAxisAnnotation";

		#endregion

	}
}
