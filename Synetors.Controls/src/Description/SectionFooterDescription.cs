/*
 * Description for a section footer that adds no properties of its own and only reports
 * SectionFooter as its type name.
 */
using System;
using System.ComponentModel;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SectionFooterDescription : DefinitionBaseDescription
    {
        public override string Type { get { return "SectionFooter"; } }

		#region Constructors
        public SectionFooterDescription()
        {
        }
		#endregion Constructors
    }
}
