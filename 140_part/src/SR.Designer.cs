internal static class SR {
    
    private static global::System.Resources.ResourceManager _ResourceManager;
    
    private static global::System.Resources.ResourceManager ResourceManager {
        get {
            return _ResourceManager;
        }
        set {
            _ResourceManager = value;
        }
    }
    
    // Static initialization of the ResourceManager.
    static SR() {
        // Get the StringResourceLocationAttribute.
        object[] objects = typeof(SR).Assembly.GetCustomAttributes( typeof(global::Synetors.StringResourceLocationAttribute), true );

        // The StringResourceLocationAttribute is missing.
        if (objects == null || objects.Length == 0)
        {
            throw new global::System.InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
        }

        // Attempt to cast the first instance of the StringResourceLocationAttribute.
        global::Synetors.StringResourceLocationAttribute attribute = objects[0] as global::Synetors.StringResourceLocationAttribute;

        // The cast failed.
        if (attribute == null)
        {
            throw new global::System.InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
        }

        // Initialize the ResourceManager.
        ResourceManager = new global::System.Resources.ResourceManager(attribute.Location, typeof(SR).Assembly);
    }
    
    internal static global::System.String GetString(global::System.String resourceName) {
        return ResourceManager.GetString(resourceName);
    }
}
