using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;

using BRASATEC.Lib;

namespace BRASATEC.Analysis.MaxDiff
{
    /// <summary>
    /// Holds coded respondents and item metadata for estimation; the respondent list is released on
    /// Dispose.
    /// </summary>
    public class DataProvider : IMaxDiffDataProvider, IDisposable
    {
        RespondentList<BuildRespondent> lstResps = new RespondentList<BuildRespondent>();

        private DataProvider() { }

        /// <summary>
        /// Establishes the instance for use.
        /// </summary>
        /// <param name="items">The set of item labels.</param>
        /// <param name="itemsperset">The number of items per choice task.</param>
        /// <param name="anchor">The anchoring method to use.</param>
        /// <returns></returns>
        public static DataProvider Create(IEnumerable<string> items, int itemsperset, AnchorMethod anchor)
        {
            var dp = new DataProvider { AnchorMethod = anchor };
            dp.ItemLabels = items;
            if (anchor == AnchorMethod.None)
                dp.VariableCount = items.Count() - 1;
            else
                dp.VariableCount = items.Count();
            dp.ItemsPerSet = itemsperset;
            return dp;
        }

        /// <summary>
        /// Gets a single writer object that can be used to add one or many respondents to the set of respondents.
        /// </summary>
        /// <returns></returns>
        public RespondentList<BuildRespondent>.RespondentListWriter GetRespondentWriter()
        {
            return lstResps.GetWriter();
        }

        /// <summary>
        /// Gets the AnchorMethod initially set by the user.
        /// </summary>
        public AnchorMethod AnchorMethod { get; private set; }

        /// <summary>
        /// Gets the labels of the items in the exercises.
        /// </summary>
        public IEnumerable<string> ItemLabels { get; private set; }

        
        /// <summary>
        /// Gets the number of coded variables (parameters).
        /// With an anchor, parameter count == item count; with none, the last item is the reference: param count == item count - 1.
        /// </summary>
        public int VariableCount { get; private set; }
        /// <summary>
        /// Gets the number of items-per-choice-task.
        /// </summary>
        public int ItemsPerSet { get; private set; }

        public int RespondentCount
        {
            get { return lstResps.Count; }
        }

        public BuildRespondent GetRespondent(int idx)
        {
            return lstResps[idx];
        }
        
        public void Dispose()
        {
            if (lstResps != null)
            { lstResps.Dispose(); lstResps = null; }
        }
    }
}
