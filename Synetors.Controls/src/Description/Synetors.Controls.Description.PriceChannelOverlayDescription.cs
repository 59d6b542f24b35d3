/*
 * Describes a price channel overlay: Type reports "PriceChannelOverlay", and the one added
 * property, Period, is stored and then reported by name to MarkDirty on each set.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PriceChannelOverlayDescription : FinancialOverlayDescription
    {
        /// <summary>
        /// Defaults to 0. The setter accepts any int, including zero or negative values, without
        /// checking.
        /// </summary>
        private int _period;

        public override string Type
        {
            get
            {
                return "PriceChannelOverlay";
            }
        }

        public PriceChannelOverlayDescription()
        {
        }

        [ClientNameAttribute("period")]
        public int Period
        {
            get
            {
                return _period;
            }
            set
            {
                _period = value;

                MarkDirty("Period");
            }
        }
    }
}
