/// <summary>
/// Holds one shared resource customizer instance for static lookups.
/// </summary>
internal class ResourceCustomizerLocator
{
	private ResourceCustomizerLocator() { }
	internal static readonly Synetors.Shared.ResourceCustomizer Customizer = new Synetors.Shared.ResourceCustomizer();
}
