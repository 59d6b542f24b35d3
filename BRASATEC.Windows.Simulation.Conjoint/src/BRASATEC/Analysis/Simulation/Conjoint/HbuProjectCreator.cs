/*
 * Builds a project from a single utility file and makes the same object serve as its one exercise,
 * so the project and exercise interfaces both resolve to this instance. Create takes the project
 * and exercise labels from the file name and opens the utility runs. It fills attribute info and
 * the none flag from the first run, unless attribute info is passed in. It then writes default
 * additional settings and supplies an empty demographic provider when none is given. Project-level
 * and exercise-level settings live in separate dictionaries, reached through the matching explicit
 * interface members. Shared conditional price and holdout info are null, and only the local
 * versions hold objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    internal class HbuProjectCreator : IConjointProject, IConjointExerciseInfo
    {
        /// <summary>
        /// Each instance gets two empty managers, exposed separately by LocalProhibitionInfo and
        /// ProhibitionInfo.
        /// </summary>
        private ProhibitionsManager localprohibitions = new ProhibitionsManager();
        private ProhibitionsManager prohibitions = new ProhibitionsManager();
        private ConditionalPriceInfo conditionalprice = new ConditionalPriceInfo();
        private PricingInfo pricinginfo = new PricingInfo();
        private HoldoutTaskInfo holdouttasks = new HoldoutTaskInfo();

        private SerializableDictionary<string, string> projectadditionalsettings =
            new SerializableDictionary<string, string>();

        private SerializableDictionary<string, string> exerciseadditionalsettings =
            new SerializableDictionary<string, string>();

        private HbuProjectCreator()
        {
        }

        public static HbuProjectCreator Create(string file, IAttributeInfo attinfo = null, IDemographicProvider demographics = null)
        {
            HbuProjectCreator newcreator = new HbuProjectCreator();

            // For example, "study.hbu" gives the label "study", which is reused as the only
            // exercise label and as the selected exercise.
            newcreator.ProjectLabel = Path.GetFileNameWithoutExtension(file);
            newcreator.ExerciseLabels = new string[] { newcreator.ProjectLabel };
            newcreator.ExerciseLabel = newcreator.ProjectLabel;
            newcreator.SelectedExerciseLabel = newcreator.ExerciseLabel;

            newcreator.UtilityManager = new HbuUtilityManager(file);

            if (attinfo != null)
            {
                newcreator.AttributeInfo = attinfo;
            }
            else
            {
                // Run 0 must implement IUtilityAttributeModelProvider, or this cast throws
                // InvalidCastException.
                newcreator.AttributeInfo = ((IUtilityAttributeModelProvider)newcreator.UtilityManager.GetRun(0)).GetAttributeModel();
            }

            // This flag is read from run 0 even when attribute info was passed in by the caller.
            newcreator.NoneParameter = ((IUtilityAttributeModelProvider)newcreator.UtilityManager.GetRun(0)).ContainsNoneParameter;

            // These defaults go to the project dictionary, and the flags below go to the exercise
            // dictionary.
            newcreator.projectadditionalsettings["Precision"] = "1";
            // The invariant culture makes each flag the text "True" whatever the user's locale.
            newcreator.exerciseadditionalsettings["ShareRFCSettings"] = true.ToString(CultureInfo.InvariantCulture);
            newcreator.exerciseadditionalsettings["ShareSoPSettings"] = true.ToString(CultureInfo.InvariantCulture);
            newcreator.exerciseadditionalsettings["ShareExponent"] = true.ToString(CultureInfo.InvariantCulture);
            newcreator.exerciseadditionalsettings["ShareReportingObjectives"] = true.ToString(CultureInfo.InvariantCulture);
            newcreator.exerciseadditionalsettings["ShowErrorForProhibitions"] = true.ToString(CultureInfo.InvariantCulture);
            newcreator.exerciseadditionalsettings["ExcludeProhibitionsFromSearch"] = true.ToString(CultureInfo.InvariantCulture);
            newcreator.exerciseadditionalsettings["ShowRFCAttributeCorrelatedErrorWarning"] = true.ToString(CultureInfo.InvariantCulture);

            // Falling back to an empty provider with no variables or respondents keeps
            // DemographicProvider non-null.
            newcreator.DemographicProvider = demographics ?? BasicDemographicProvider.CreateNew(null);

            return newcreator;
        }

        public string ProjectLabel { get; set; }

        public IDemographicProvider DemographicProvider { get; private set; }

        /// <summary>
        /// This is 1 after Create, because Create sets exactly one exercise label.
        /// </summary>
        public int ExerciseCount { get { return ExerciseLabels.Count(); } }
        public IEnumerable<string> ExerciseLabels { get; private set; }

        public string SelectedExerciseLabel { get; set; }

        public IConjointExerciseInfo GetExercise(string label)
        {
            // The label is ignored because this object is the only exercise.
            return this;
        }

        public IConjointExerciseInfo GetExercise(int idx)
        {
            // The index is ignored for the same reason, so any index returns this object.
            return this;
        }

        SerializableDictionary<string, string> IConjointProject.AdditionalSettings
        {
            get { return projectadditionalsettings; }
        }

        public string ExerciseLabel { get; private set; }

        public IAttributeInfo AttributeInfo { get; private set; }
        public bool NoneParameter { get; private set; }

        public IConditionalPriceInfo ConditionalPriceInfo
        {
            // The shared version is null while LocalConditionalPriceInfo returns a real object.
            get { return null; }
        }

        public IConditionalPriceInfo LocalConditionalPriceInfo
        {
            get { return conditionalprice; }
        }

        public IPricingInfo PricingInfo
        {
            get { return pricinginfo; }
        }

        public IHoldoutTaskInfo HoldoutTaskInfo
        {
            // The shared version is null while LocalHoldoutTaskInfo returns a real object.
            get { return null; }
        }

        public IHoldoutTaskInfo LocalHoldoutTaskInfo
        {
            get { return holdouttasks; }
        }

        public IProhibitedCombinationInfo ProhibitionInfo
        {
            get { return prohibitions; }
        }

        public IProhibitedCombinationInfo LocalProhibitionInfo
        {
            get { return localprohibitions; }
        }

        public IUtilityRunManager UtilityManager { get; private set; }

        /// <summary>
        /// Create does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public IEnumerable<ConjointScenario> Scenarios { get; set; }

        SerializableDictionary<string, string> IConjointExerciseInfo.AdditionalSettings
        {
            get { return exerciseadditionalsettings; }
        }
    }
}
