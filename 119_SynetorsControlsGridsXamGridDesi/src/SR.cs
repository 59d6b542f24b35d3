using System.Resources;

namespace Synetors.Controls.Grids.XamGrid.Design
{

	#region SR

	/// <summary>
	/// SR class for design library.
	/// </summary>
	internal static class SR
	{
		/// <summary>
		/// Resource manager for the designer.
		/// </summary>
		static private ResourceManager _ResourceManager;

		/// <summary>
		/// Gets the designer resource manager.
		/// </summary>
		static private ResourceManager ResourceManager
		{
			get { return _ResourceManager; }
			set { SR._ResourceManager = value; }
		}

		/// <summary>
		/// Initializes static members of the <see cref="T:SR"/> class.
		/// </summary>
		static SR()
		{
		    // An exception thrown here surfaces as a TypeInitializationException, and every later
		    // use of SR fails with it for the life of the AppDomain.
		    object[] attributes = typeof(SR).Assembly.GetCustomAttributes(typeof(global::Synetors.StringResourceLocationAttribute), true);
            if (attributes == null || attributes.Length == 0)
            {
                throw new System.InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
            }

            // Only the first attribute is used if several are applied.
            global::Synetors.StringResourceLocationAttribute locationAttribute = attributes[0] as global::Synetors.StringResourceLocationAttribute;
            if (locationAttribute == null)
            {
                throw new System.InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
            }
            
            // Location is used as the resource base name, so it must match the embedded resources
            // in this same assembly.
            ResourceManager = new ResourceManager(locationAttribute.Location, typeof(SR).Assembly);
		}

		/// <summary>
		/// Gets the requested string resource.
		/// </summary>
		/// <param name="resourceName">Name of the resource.</param>
		/// <returns>
		/// string value
		/// </returns>
		internal static string GetString(string resourceName)
		{
			// Looks up using the current UI culture and returns null when no resource has that
			// name.
			return SR.ResourceManager.GetString(resourceName);
		}
	}

	#endregion //SR
}
