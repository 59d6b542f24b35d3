using System.Windows;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Represents a type for radial axes that change rendering behavior as
	//     space is consumed around the center, including polar and range axes.
	internal interface IPolarRadialRenderingParameters
	{
		//
		// Summary:
		//     Gets or sets the minimum length.
		double MinLength { get; set; }

		//
		// Summary:
		//     Gets or sets the maximum length.
		double MaxLength { get; set; }

		//
		// Summary:
		//     Gets or sets the center.
		Point Center { get; set; }

		//
		// Summary:
		//     Gets or sets the minimum angle.
		double MinAngle { get; set; }

		//
		// Summary:
		//     Gets or sets the maximum angle.
		double MaxAngle { get; set; }

		//
		// Summary:
		//     Gets or sets the crossing angle radians.
		double CrossingAngleRadians { get; set; }

		//
		// Summary:
		//     Gets or sets the effective maximum.
		double EffectiveMaximum { get; set; }
	}
}
