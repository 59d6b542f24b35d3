/*
 * Supplies an abstract base for data rules that carry a settable Priority and answer the adapter's
 * questions with empty defaults. Evaluate does nothing, and the label and extra-property queries
 * return null until a derived rule overrides them.
 */
using System.Collections.Generic;
namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    // Base class for Rule types that need priority values.

	[System.Runtime.CompilerServices.DontObfuscate, System.Runtime.CompilerServices.DontHide]
    public abstract class PriorityDataRule : IDataSeriesAdapterRule
    {
        protected PriorityDataRule()
        {
        }

        public int Priority { get; set; }

        #region Evaluate and virtual methods that derived classes can override


        /// <summary>
        /// Does nothing by default, so a rule that does not override it adds no series.
        /// </summary>
        public virtual void Evaluate(DataSeriesAdapterRunContext context) { }

        public virtual string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context)
        {
            return null;
        }

        /// <summary>
        /// Copies the array into a new list so callers may remove names from it.
        /// </summary>
        internal List<string> ToList(string[] propNames) {
            List<string> list = new List<string>();
            foreach (var item in propNames) {
                list.Add(item);
            }
            return list;
        
        }

        /// <summary>
        /// Wraps the single-label answer in a one-element array, or returns null when that answer
        /// is null.
        /// </summary>
        public virtual string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context)
        {
            string value = GetPrimaryAxisLabelsString(context);
            if (value == null) {
                return null;
            }
            return new string[] { value };
        }

        public virtual string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context)
        {
            return null;
        }

        #endregion

    }
}
