/*
 * Carries the arguments of a grid size-changed event as a width and a height, both doubles that
 * the metadata class registers as double numbers. Each setter stores the value and reports the
 * property name to MarkDirty.
 */
using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

#region Synetors Namespaces
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public  class GridSizeChangedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridSizeChangedEventArgs";
            }
        }

        /// <summary>
        /// Both sizes start at 0. The setters do no range check, so any double is accepted,
        /// including negative values and NaN.
        /// </summary>
        private  double _width;
        [ClientName("width")]
        public  double Width
        {
            get 
            { 
                return _width; 
            }
            set 
            {
                _width = value;
                MarkDirty("Width");
            }
        }


        private  double _height;
        [ClientName("height")]
        public  double Height
        {
            get 
            { 
                return _height; 
            }
            set 
            {
                _height = value;
                MarkDirty("Height");
            }
        }
        #endregion //Properties
    }
}
