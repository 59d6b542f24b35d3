/*
 * Supplies the type name "AreaFragment" for area fragment descriptions by overriding the inherited
 * Type property.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description
{
    [DontHide, DontObfuscate]
    public class AreaFragmentDescription : FragmentBaseDescription
    {
        public override string Type
        {
            get { return "AreaFragment"; }
        }
    }
}
