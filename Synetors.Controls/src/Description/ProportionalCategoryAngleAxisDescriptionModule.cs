namespace Synetors.Controls.Description
{
    /// <summary>
    /// A class used to register descriptions and constructors with a TypeDescriptionContext.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    [global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    public class ProportionalCategoryAngleAxisDescriptionModule
    {
        /// <summary>
        /// Registers the types and constructors 
        /// </summary>
        /// <param name="context">The context.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The base module must run first, so CategoryAngleAxis and its dependencies are
            // registered before the proportional axis that extends them.
            CategoryAngleAxisDescriptionModule.Register(context);
            Synetors.Controls.Description.ProportionalCategoryAngleAxisDescriptionMetadata.Register(context);
            
        }
    }
}
