namespace Synetors
{
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Collection of NativeUIComponents.
    /// </summary>
    internal class NativeUIChildren : ObservableCollection<NativeUIComponent>
    {
    }
}
