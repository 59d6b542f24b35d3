namespace Synetors.Controls.Maps.XamMapDesign
{
    internal partial class MetadataStore : Microsoft.Windows.Design.Metadata.IProvideAttributeTable
    {
    }
}
