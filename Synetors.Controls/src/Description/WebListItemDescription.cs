/*
 * Describes a list item whose one setting is a selected flag. Setting it stores the value and
 * calls MarkDirty with "Selected", even when the value is unchanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebListItemDescription : Description
    {
        private bool _selected;

        public virtual string Type => "WebListItem";

        public WebListItemDescription()
        {
        }

        [ClientName("selected")]
        public bool Selected 
        {
            get 
            { 
                return _selected;
            }
            set
            {
                _selected = value;
                MarkDirty(nameof(Selected));
            }
        }

    }
}
