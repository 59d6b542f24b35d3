/*
 * Describes a number filtering operand with no properties beyond those of
 * WebFilteringOperandDescription; it overrides Type to return "WebNumberFilteringOperand", the
 * name its metadata and factory are registered under.
 */
using Synetors.Controls.Grids.Serialization;
using Synetors.Clients.Framework.Serialization;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public partial class WebNumberFilteringOperandDescription : WebFilteringOperandDescription
    {
        [DontObfuscate]
        public override string Type { get { return "WebNumberFilteringOperand"; } }
    }
}
