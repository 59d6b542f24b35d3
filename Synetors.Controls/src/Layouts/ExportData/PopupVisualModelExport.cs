namespace Synetors.Controls.Layouts.ExportData
{
	using System.Text;

	/// <summary>
	/// Defines the structure of PopupVisualModelExport to export.
	/// </summary>
	public class PopupVisualModelExport
	{
		#region Properties

		/// <summary>
		/// Gets or sets the actual height (3D only) of the control when rendered on the physical device.
		/// </summary>
		public int ActualElevation { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the component is shown to the user.
		/// </summary>
		public bool IsShown { get; set; }

		/// <summary>
		/// Gets or sets the shadow color applied over the umbra area of a 3D shadow (typically the darkest area).
		/// </summary>
		public Synetors.BrushAppearanceData ActualUmbraShadowColor { get; set; }

		/// <summary>
		/// Gets or sets the shadow color applied over the penumbra area of a 3D shadow (typically a light area around the umbra).
		/// </summary>
		public Synetors.BrushAppearanceData ActualPenumbraShadowColor { get; set; }

		/// <summary>
		/// Gets or sets color of ambient light over the current component (3D only). The ambient color is the overall illumination of the element; 
		/// you can think of it as center of the shadow. It is also applied to the contained elements as overall illumination in addition to all other light sources.
		/// </summary>
		public Synetors.BrushAppearanceData ActualAmbientShadowColor { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Serializes the model as JSON.
		/// </summary>
		/// <returns>A string containing the serialized JSON.</returns>
		public string Serialize()
		{
			var sb = new StringBuilder();
			// Keys are written unquoted, in a fixed order, and each value is followed by ", "
			// before the closing brace.
			sb.Append("{");
			sb.Append("actualElevation : " + this.ActualElevation + ", ");
			// bool.ToString gives "True" or "False", so elevation 4 and shown yields
			// "{actualElevation : 4, isShown : True, ".
			sb.Append("isShown : " + this.IsShown.ToString() + ", ");
			// Each colour is written by the brush's own Serialize, which is called on every colour
			// property with no check first.
			sb.Append("actualUmbraShadowColor : " + this.ActualUmbraShadowColor.Serialize() + ", ");
			sb.Append("actualPenumbraShadowColor : " + this.ActualPenumbraShadowColor.Serialize() + ", ");
			sb.Append("actualAmbientShadowColor : " + this.ActualAmbientShadowColor.Serialize() + ", ");
			sb.Append("}");

			return sb.ToString();
		}
		#endregion

	}
}
