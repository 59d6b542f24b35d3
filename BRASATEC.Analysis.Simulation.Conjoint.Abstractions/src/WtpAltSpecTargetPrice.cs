/*
 * Pairs an attribute and level with a target price attribute, all as integers, and Clone copies
 * the three values into a new instance.
 */
using System;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class WtpAltSpecTargetPrice
    {
        public int Attribute { get; set; }
        public int Level { get; set; }
        public int TargetPriceAttribute { get; set; }

        public WtpAltSpecTargetPrice Clone()
        {
            return new WtpAltSpecTargetPrice()
            {
                Attribute = this.Attribute,
                Level = this.Level,
                TargetPriceAttribute = this.TargetPriceAttribute
            };
        }
    }
}
