namespace Synetors.Controls.Description
{
    using System.ComponentModel;
    using Synetors;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Attributes keep this type's name and members intact, because the name is looked up as a
    /// string at run time.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ButtonClickEventArgsDescription : Description
    {
        /// <summary>
        /// Name of the generated type this class describes.
        /// </summary>
        public virtual string Type { get { return "ButtonClickEventArgs"; } }
    }
}
