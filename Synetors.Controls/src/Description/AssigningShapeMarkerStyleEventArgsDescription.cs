/*
 * Concrete description for shape marker style events. It adds no fields and only overrides Type,
 * so all of its data comes from the inherited series style properties.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class AssigningShapeMarkerStyleEventArgsDescription : AssigningShapeStyleEventArgsBaseDescription
        {
        public override string Type
            {
            get { return "AssigningShapeMarkerStyleEventArgs"; }
            }
        }
}
