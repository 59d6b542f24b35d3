using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Editors")]
