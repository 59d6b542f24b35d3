/*
 * Concrete description for shape style events. It inherits the stroke, dash and radius fields of
 * its base and only overrides Type.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class AssigningShapeStyleEventArgsDescription : AssigningSeriesShapeStyleEventArgsBaseDescription
        {
        public override string Type
            {
            get { return "AssigningShapeStyleEventArgs"; }
            }
        }
}
