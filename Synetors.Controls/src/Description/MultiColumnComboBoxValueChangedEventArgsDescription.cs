/*
 * Description type whose Type property returns MultiColumnComboBoxValueChangedEventArgs, the same
 * name its metadata class registers a constructor under.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1591 // Missing XML documentation for publicly visible type or member
    #pragma warning disable 1998 // Asynchronous method lacks await operators.

    [DontHideAttribute][DontObfuscateAttribute]
    public class MultiColumnComboBoxValueChangedEventArgsDescription : Description
    {
    	public virtual string Type { get { return "MultiColumnComboBoxValueChangedEventArgs"; } }
    }
}
