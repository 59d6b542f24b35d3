/*
 * Adds a striped flag and a label alignment to the progress-base settings; each setter stores the
 * value and calls MarkDirty with the property name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebLinearProgressDescription : WebProgressBaseDescription
    {
        private bool _striped;
        /// <summary>
        /// A free string; the six allowed names, TopStart through BottomEnd, are listed only in the
        /// metadata.
        /// </summary>
        private string _labelAlign;

        /// <summary>
        /// Replaces the base key with "WebLinearProgress", the key its metadata class registers
        /// under.
        /// </summary>
        public override string Type => "WebLinearProgress";

        public WebLinearProgressDescription()
        {
        }

        [ClientName("striped")]
        public bool Striped 
        {
            get 
            { 
                return _striped;
            }
            set
            {
                _striped = value;
                MarkDirty(nameof(Striped));
            }
        }
        
        [ClientName("labelAlign")]
        public string LabelAlign 
        {
            get 
            { 
                return _labelAlign;
            }
            set
            {
                _labelAlign = value;
                MarkDirty(nameof(LabelAlign));
            }
        }

    }
}
