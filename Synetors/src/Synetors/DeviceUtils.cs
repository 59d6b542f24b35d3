namespace Synetors
{
	/// <summary>
	/// Converts design sizes to the units the platform lays out in. WPF lays out in
	/// device-independent pixels, which are the design units themselves.
	/// </summary>
	public static class DeviceUtils
	{
		public static double ToPixelUnits(double value)
		{
			return value;
		}
	}
}
