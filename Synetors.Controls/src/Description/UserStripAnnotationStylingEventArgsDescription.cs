/*
 * Wraps one strip annotation description in its Annotation property; the setter stores the
 * reference and calls MarkDirty with "Annotation". The class derives from Description directly and
 * declares its own virtual Type name.
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Windows;
    using Synetors;
    using System;
    [DontObfuscate, DontHide]
    public class UserStripAnnotationStylingEventArgsDescription : Description
    {
        public virtual string Type{ get { return "UserStripAnnotationStylingEventArgs"; } }
        private UserStripAnnotationDescription _annotation;
        [ClientName("annotation")]
        public UserStripAnnotationDescription Annotation
        {
            get
            {
                return this._annotation;
            }
            set
            {
                this._annotation = value;
                MarkDirty("Annotation");
            }
        }
    }
}
#pragma warning restore 1591
