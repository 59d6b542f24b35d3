using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for refreshcompletedeventargs description.
    /// </summary>
    [DontHide()]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class RefreshCompletedEventArgsDescription: Description
    {
        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "RefreshCompletedEventArgs"; } }
    }
}
