/*
 * Answers capability questions about simulation methods: whether pricing, volume, exponent and
 * extrapolation apply, whether a static option is needed, and which report title to show. The
 * ISimulationMethod overloads read the method's Type and give the same answers as the enum
 * versions.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Extensions.Core;
using System;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public static class SimulationMethodExtensions
    {
        /// <summary>
        /// Pricing, and likewise volume below, is refused only for TotalUtility.
        /// </summary>
        public static bool AllowsPricing(this SimulationMethod method)
        {
            return method != SimulationMethod.TotalUtility;
        }

        public static bool AllowsVolume(this SimulationMethod method)
        {
            return method != SimulationMethod.TotalUtility;
        }

        /// <summary>
        /// Only RandomizedFirstChoice and ShareOfPreference accept an exponent.
        /// </summary>
        public static bool AllowsExponent(this SimulationMethod method)
        {
            return method == SimulationMethod.RandomizedFirstChoice || method == SimulationMethod.ShareOfPreference;
        }

        public static bool AllowsExponent(this ISimulationMethod method)
        {
            return method.Type == SimulationMethod.RandomizedFirstChoice || method.Type == SimulationMethod.ShareOfPreference;
        }

        /// <summary>
        /// Every method except RandomizedFirstChoice allows extrapolation.
        /// </summary>
        public static bool AllowsExtrapolation(this SimulationMethod method)
        {
            return method != SimulationMethod.RandomizedFirstChoice;
        }

        public static bool AllowsExtrapolation(this ISimulationMethod method)
        {
            return method.Type != SimulationMethod.RandomizedFirstChoice;
        }

        /// <summary>
        /// True only for the three choice methods when no none option is present. ShareOfPreference
        /// without a none option gives true; with one it gives false.
        /// </summary>
        public static bool RequiresStaticOption(this SimulationMethod method, bool noneoptionpresent)
        {
            return method.IsOneOf(SimulationMethod.RandomizedFirstChoice, SimulationMethod.ShareOfPreference, SimulationMethod.FirstChoiceReferenceMethod) && !noneoptionpresent;
        }

        /// <summary>
        /// PurchaseLikelihoodReferenceMethod and TotalUtility use their enum description. Every
        /// other method gets the fixed share title, singular when pluralshares is false.
        /// </summary>
        public static string ToReportTitle(this SimulationMethod method, bool pluralshares = true)
        {
            if (method.IsOneOf(SimulationMethod.PurchaseLikelihoodReferenceMethod, SimulationMethod.TotalUtility))
            {
                return method.ToDescription();
            }
            else
            {
                if (pluralshares)
                {
                    return "Shares of Preference";
                }
                else
                {
                    return "Share of Preference";
                }
            }
        }
    }
}
