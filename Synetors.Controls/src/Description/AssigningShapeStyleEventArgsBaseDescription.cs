/*
 * Abstract layer between the series style base and the shape marker description. It adds no
 * properties and only names itself AssigningShapeStyleEventArgsBase through Type.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract partial class AssigningShapeStyleEventArgsBaseDescription : AssigningSeriesStyleEventArgsBaseDescription
        {
        public override string Type
            {
            get { return "AssigningShapeStyleEventArgsBase"; }
            }
        }
}
