namespace Synetors.Controls.Description
{
    /// <summary>
    /// One change between two description trees (update, reset, insert, replace, remove or
    /// clear) that the component renderer applies to live controls. The renderer is not part of
    /// this build; here the type is named by the property transform contract only.
    /// </summary>
    internal class DescriptionTreeAction
    {
    }
}
