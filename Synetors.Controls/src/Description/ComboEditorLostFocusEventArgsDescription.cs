/*
 * Description object for the combo editor's lost-focus event args; it adds only a Type name that
 * matches its registered key.
 */
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ComboEditorLostFocusEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type { get { return @"ComboEditorLostFocusEventArgs"; } }
        #endregion
    }
}
