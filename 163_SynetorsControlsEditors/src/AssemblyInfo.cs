using System.Windows;
using System.Windows.Markup;

// The controls' default look is Themes/generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Editors")]
