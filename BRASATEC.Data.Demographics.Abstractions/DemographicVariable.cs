using System.Collections.Generic;
using BRASATEC.Data.Abstractions;

namespace BRASATEC.Data.Demographics.Abstractions
{
    /// <summary>
    /// A demographic variable. For categorical variables a category's Value is the code stored
    /// for the respondent; for logic variables it is the script that decides membership (for
    /// numeric logic the Label is then the weight given on a match).
    /// </summary>
    public class DemographicVariable
    {
        public DemographicVariable() { }

        public DemographicVariable(string label, VariableType variableType, params Category[] categories)
        {
            Label = label;
            VariableType = variableType;
            Categories = new List<Category>(categories);
        }

        public string Label { get; set; }

        public VariableType VariableType { get; set; }

        public IList<Category> Categories { get; set; } = new List<Category>();

        public class Category
        {
            public Category() { }

            public Category(string label, string value)
            {
                Label = label;
                Value = value;
            }

            public string Label { get; set; }

            public string Value { get; set; }
        }
    }
}
