using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BRASATEC.Data
{
    /// <summary>
    /// A demographic variable of the older data API: its label, its kind and, for categorical
    /// variables, the categories (Value is the code stored for a respondent, Label its text).
    /// </summary>
    public class DemographicVariable
    {
        public string Label { get; set; }

        public VariableDataType VariableType { get; set; }

        public Category[] Categories { get; set; } = new Category[0];

        public static DemographicVariable Create(VariableDataType variableType, string label)
        {
            return new DemographicVariable { Label = label, VariableType = variableType };
        }

        public class Category
        {
            public string Label { get; set; }

            public string Value { get; set; }
        }
    }

    /// <summary>
    /// The demographic variables of a study, looked up, added, removed and renamed by label.
    /// </summary>
    public interface IDemographicVariableInfo
    {
        IEnumerable<DemographicVariable> DemographicVariables { get; }

        DemographicVariable this[string label] { get; set; }

        void AddVariable(DemographicVariable variable);

        void RemoveVariable(string label);

        void RenameVariable(string oldlabel, string newlabel);
    }

    /// <summary>
    /// The respondents' demographic values: each respondent maps variable label to value.
    /// </summary>
    public interface IDemographicProvider : IDemographicVariableInfo
    {
        IEnumerable<string> RespondentIDs { get; }

        /// <summary>
        /// The respondent's values by variable label, or null for an unknown id.
        /// </summary>
        Dictionary<string, string> GetRespondent(string id);

        void SetRespondent(string id, Dictionary<string, string> demographics);

        void RenameRespondent(string oldid, string newid);

        void RemoveRespondent(string id);
    }

    /// <summary>
    /// A provider read from a file whose respondent id column has a label of its own.
    /// </summary>
    public interface IDemographicFileProvider : IDemographicProvider
    {
        string RespondentIDLabel { get; }
    }

    /// <summary>
    /// What the demographic screens derive from a provider's respondent values.
    /// </summary>
    public static class DemographicProviderExtensions
    {
        public static IEnumerable<string> GetVariableLabels(this IDemographicVariableInfo provider)
        {
            return provider.DemographicVariables.Select(v => v.Label);
        }

        /// <summary>
        /// The distinct values the respondents hold for a categorical variable, each labelled
        /// with itself, in numeric order when all are numbers; none for other kinds of variable.
        /// </summary>
        public static DemographicVariable.Category[] GetCategories(this IDemographicProvider provider, string label)
        {
            var variable = provider[label];
            if (variable == null || variable.VariableType != VariableDataType.Categorical)
            {
                return new DemographicVariable.Category[0];
            }

            var values = Values(provider, label).Distinct().ToList();
            double number;
            var ordered = values.All(v => TryParse(v, out number)) ? values.OrderBy(v => { TryParse(v, out number); return number; }) : values.OrderBy(v => v);
            return ordered.Select(v => new DemographicVariable.Category { Label = v, Value = v }).ToArray();
        }

        /// <summary>
        /// Whether every respondent's value of the variable is a number (blanks aside); null for
        /// an unknown variable.
        /// </summary>
        public static bool? CanBeContinuousVariable(this IDemographicProvider provider, string label)
        {
            if (provider[label] == null)
            {
                return null;
            }

            double number;
            return Values(provider, label).All(v => TryParse(v, out number));
        }

        private static IEnumerable<string> Values(IDemographicProvider provider, string label)
        {
            string value;
            return provider.RespondentIDs.Select(id => provider.GetRespondent(id))
                .Where(r => r != null && r.TryGetValue(label, out value) && !string.IsNullOrWhiteSpace(value))
                .Select(r => r[label]);
        }

        private static bool TryParse(string value, out double number)
        {
            return double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out number)
                || double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
        }
    }
}
