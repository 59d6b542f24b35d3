/*
 * Describes a list header with no settings of its own; Type gives "WebListHeader", its
 * registration key.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebListHeaderDescription : Description
    {

        public virtual string Type => "WebListHeader";

        public WebListHeaderDescription()
        {
        }
    }
}
