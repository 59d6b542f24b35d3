using System.Resources;

namespace Synetors
{
	/// <summary>
	/// The assembly's resource strings (strings.resx).
	/// </summary>
	internal static class SR
	{
		private static readonly ResourceManager _resources = new ResourceManager("Synetors.strings", typeof(SR).Assembly);

		public static string GetString(string name)
		{
			return _resources.GetString(name);
		}
	}
}
