/*
 * Declares an attribute for fields and properties, adding only a parameterless constructor to its
 * WidgetAttribute base.
 */
using System.ComponentModel;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Hidden from editor completion lists, though code can still apply it by name.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReactRedirectToContainerAttribute : WidgetAttribute
    {
        public ReactRedirectToContainerAttribute()
        {
        }
    }
}
