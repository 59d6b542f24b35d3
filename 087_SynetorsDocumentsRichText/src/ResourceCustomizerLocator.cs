/// <summary>
/// Holds one shared resource customizer that SR consults before its resource files.
/// </summary>
internal class ResourceCustomizerLocator
{
    private ResourceCustomizerLocator()
    {
    }

    internal static readonly Synetors.Shared.ResourceCustomizer Customizer = new Synetors.Shared.ResourceCustomizer();
}
