/*
 * Description for async completion events with no properties of its own; it only supplies the
 * AsyncCompletedEventArgs name through Type.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class AsyncCompletedEventArgsDescription : Description
        {
        public virtual string Type
            {
            get { return "AsyncCompletedEventArgs"; }
            }
        }
}
