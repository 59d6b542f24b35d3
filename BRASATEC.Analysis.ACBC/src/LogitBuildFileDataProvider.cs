/*
 * Opens a build file and reads from it the attribute model, the omitted-level option for each
 * attribute, the screener flag and the summed attribute, then counts the logit parameters that
 * model needs. The constructor does all reading and counting once, so the model, options and
 * NumVariables are fixed afterwards. The count adds parameters per attribute according to its
 * coding method, then the product of both sides' counts for each interaction, then one for a
 * screener term. Respondent rows are read from the open reader only when GetRespondent asks, and
 * the estimation settings are passed straight through from the settings object given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using BRASATEC.Analysis.ACBC;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.ACBC
{
    /// <summary>
    /// Serves as both the data source and the settings source for estimation, so one object can be
    /// handed to code that wants either interface.
    /// </summary>
    class LogitBuildFileDataProvider : ILogitDataProvider, ILogitSettings
    {
        ACBCBuildFileReader filData = null;
        IAttributeModel model = null;
        ILogitSettings settings = null;

        public LogitBuildFileDataProvider(string strBuildFile, Analysis.ACBC.ILogitSettings settings)
        {
            filData = Analysis.ACBC.ACBCBuildFileReader.Open(strBuildFile);

            model = new AttributeModel();
            List<OmittedLevelOption> lstOmittedLevels = new List<OmittedLevelOption>();
            bool bIncludeScreener = false;
            int iSummedAttribute = -1;
            // The four locals are filled by ref, and the properties below are set from them before
            // counting starts.
            filData.ReadProjectData(ref model, ref lstOmittedLevels, ref bIncludeScreener, ref iSummedAttribute);
            OmittedLevels = lstOmittedLevels;
            IncludeScreenerParameter = bIncludeScreener;
            SummedAttribute = iSummedAttribute;

            // For example, a 4-level ExplodedDummyCoded attribute adds 3, a SimpleCoded attribute
            // adds 1 whatever its level count, and either adds one more when
            // RequiresExtraBYOParameter holds.
            NumVariables = 0;

            //iterate through attributes
            for (int iAttribute = 0; iAttribute < model.AttributeCount; iAttribute++)
            {
                int iNumLevels = model.GetAttributeLevelCount(iAttribute);
                AttributeCodingMethod cm = model.GetAttributeCodingMethod(iAttribute);

                //based upon coding method
                switch (cm)
                {
                    // MinPriceConstraint attributes add no parameters at all.
                    case AttributeCodingMethod.MinPriceConstraint:
                        continue; //skip
                    case AttributeCodingMethod.ExplodedDummyCoded:
                        NumVariables += (iNumLevels - 1);

                        //if we need to assume one of the cost levels is omitted, we will also an extra parameter
                        if (RequiresExtraBYOParameter(model, lstOmittedLevels, iAttribute))
                            NumVariables++;
                        continue; //skip remaining logic
                    case AttributeCodingMethod.DualCoded:
                    case AttributeCodingMethod.SimpleCoded:
                    case AttributeCodingMethod.SimpleRankOrder:
                        NumVariables++;

                        //if we need to assume one of the cost levels is omitted, we will also an extra parameter
                        if (RequiresExtraBYOParameter(model, lstOmittedLevels, iAttribute))
                            NumVariables++;
                        continue; //skip remaining logic
                    // Only this coding method leaves the switch with break and reaches the
                    // level-count code below; any method not listed adds nothing.
                    case AttributeCodingMethod.DualCodedLevelCostsOnly:
                        break;
                    default:
                        continue; //skip
                }

                //remaining attributes need one param for every level except the reference level
                NumVariables += (iNumLevels - 1);

                //and we need to assume one of the cost levels is omitted, then we need an extra parameter
                if (RequiresExtraBYOParameter(model, lstOmittedLevels, iAttribute))
                    NumVariables++;
            }


            //now iterate through interactions
            for (int iInteraction = 0; iInteraction < model.InteractionCount; iInteraction++)
            {
                int iAttribute1 = 0;
                int iAttribute2 = 0;
                // GetInteraction writes the indices of the two interacting attributes into these
                // locals.
                model.GetInteraction(iInteraction, ref iAttribute1, ref iAttribute2);

                // A coding method not handled below, such as MinPriceConstraint, leaves its count
                // at 0, so that interaction adds no parameters.
                int numParamsAttrib1 = 0;
                int numParamsAttrib2 = 0;
                switch (model.GetAttributeCodingMethod(iAttribute1))
                {
                    case AttributeCodingMethod.ExplodedDummyCoded:
                        numParamsAttrib1 = model.GetAttributeLevelCount(iAttribute1) - 1;
                        break;
                    case AttributeCodingMethod.DualCoded:
                    case AttributeCodingMethod.SimpleCoded:
                    case AttributeCodingMethod.SimpleRankOrder:
                        numParamsAttrib1 = 1;
                        break;
                    case AttributeCodingMethod.DualCodedLevelCostsOnly:
                        throw new NotImplementedException();
                }

                switch (model.GetAttributeCodingMethod(iAttribute2))
                {
                    case AttributeCodingMethod.ExplodedDummyCoded:
                        numParamsAttrib2 = model.GetAttributeLevelCount(iAttribute2) - 1;
                        break;
                    case AttributeCodingMethod.DualCoded:
                    case AttributeCodingMethod.SimpleCoded:
                    case AttributeCodingMethod.SimpleRankOrder:
                        numParamsAttrib2 = 1;
                        break;
                    case AttributeCodingMethod.DualCodedLevelCostsOnly:
                        throw new NotImplementedException();
                }

                // For example, a 4-level exploded dummy attribute (3) crossed with a 3-level one
                // (2) adds 6, while crossing it with a SimpleCoded attribute (1) adds 3.
                NumVariables += (numParamsAttrib1 * numParamsAttrib2);
            }

            //if we have a screener term, then add one
            if (bIncludeScreener)
                NumVariables++;

            //save settings
            this.settings = settings;
        }


        /// <summary>
        /// True only for an attribute that is not MinPriceConstraint, is ranked BestToWorst and has
        /// WorstLevelsOmitted; lstOmissions is indexed by attribute index, so it needs an entry for
        /// every attribute or the indexer throws.
        /// </summary>
        static bool RequiresExtraBYOParameter(IAttributeModel modelinfo, List<OmittedLevelOption> lstOmissions, int att)
        {
            return (modelinfo.GetAttributeCodingMethod(att) != AttributeCodingMethod.MinPriceConstraint
                && modelinfo.GetAttributeRankOrder(att) == AttributeRankOrder.BestToWorst
                && lstOmissions[att] == OmittedLevelOption.WorstLevelsOmitted);


        }







        #region ILogitSettings members

        /// <summary>
        /// Each of these returns the matching value of the settings object passed to the
        /// constructor.
        /// </summary>
        public LogitReportDetail ReportDetail { get { return settings.ReportDetail; } }
        public double StepValue { get { return settings.StepValue; } }
        public int MaxIterations { get { return settings.MaxIterations; } }
        public double ConvergenceLimit { get { return settings.ConvergenceLimit; } }
        public IEnumerable<Constraint> Constraints { get { return settings.Constraints; } }

        #endregion


        #region ILogitDataProvider Members

        public IAttributeModel AttributeModel
        {
            get { return model; }
        }
        /// <summary>
        /// Holds the list read from the build file, one option per attribute in attribute order.
        /// </summary>
        public IEnumerable<OmittedLevelOption> OmittedLevels { get; private set; }
        public int NumVariables
        {
            get;
            private set;
        }
        /// <summary>
        /// Read from the reader each time rather than stored.
        /// </summary>
        public int NumRespondents { get { return filData.NumRespondents; } }
        public bool IncludeScreenerParameter
        {
            get;
            private set;
        }
        public int SummedAttribute
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds a new BuildRespondent and lets the reader fill it; any exception, such as one for
        /// a bad index, is swallowed and null is returned, so callers must check for null.
        /// </summary>
        public BuildRespondent GetRespondent(int idx)
        {
            try
            {
                BuildRespondent rdata = new BuildRespondent();
                filData.GetRespondent(idx, ref rdata);
                return rdata;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
