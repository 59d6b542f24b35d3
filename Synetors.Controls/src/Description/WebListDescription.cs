/*
 * Describes a list with no settings of its own; Type gives "WebList", the key its metadata
 * registers under.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebListDescription : Description
    {

        public virtual string Type => "WebList";

        public WebListDescription()
        {
        }
    }
}
