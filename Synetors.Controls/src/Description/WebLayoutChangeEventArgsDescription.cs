/*
 * Describes a layout-change event argument that carries one nested Detail description. Assigning
 * Detail marks it dirty; changes made later inside the held detail object do not pass through this
 * setter.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebLayoutChangeEventArgsDescription : Description
    {
        [DontObfuscate]
        static bool __marshalByValue = true;
        /// <summary>
        /// Matches the "LayoutChangeEventArgs" name that the metadata gives as __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static string __marshalByValueAlias = "LayoutChangeEventArgs";
        private WebLayoutChangeEventArgsDetailDescription _detail;

        public virtual string Type => "WebLayoutChangeEventArgs";

        public WebLayoutChangeEventArgsDescription()
        {
        }

        [ClientName("detail")]
        public WebLayoutChangeEventArgsDetailDescription Detail 
        {
            get 
            { 
                return _detail;
            }
            set
            {
                _detail = value;
                MarkDirty(nameof(Detail));
            }
        }

    }
}
