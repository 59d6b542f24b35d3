using System;

namespace Synetors.Windows.Licensing
{
	/// <summary>
	/// Names the licensed product of a control; the licence provider on the same type checks it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class UltraLicenseAttribute : Attribute
	{
		public UltraLicenseAttribute(string productName)
		{
			this.ProductName = productName;
		}

		public string ProductName { get; private set; }
	}
}
