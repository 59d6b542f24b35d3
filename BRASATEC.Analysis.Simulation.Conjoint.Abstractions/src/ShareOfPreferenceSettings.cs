/*
 * Holds the product-limit option for share of preference, defaulting to off with a limit of 2, and
 * Clone copies both values.
 */
using System;

using BRASATEC.Extensions.Core;

using ICloneable = BRASATEC.Extensions.Core.ICloneable<BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ShareOfPreferenceSettings>;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class ShareOfPreferenceSettings
    {
        public bool UseProductLimit { get; set; }
        public int ProductLimit { get; set; }

        public ShareOfPreferenceSettings()
        {
            UseProductLimit = false;
            ProductLimit = 2;
        }

        public ShareOfPreferenceSettings Clone()
        {
            return new ShareOfPreferenceSettings
            {
                UseProductLimit = this.UseProductLimit,
                ProductLimit = this.ProductLimit
            };
        }

    }
}
