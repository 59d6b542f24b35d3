using System.Collections.Generic;

namespace Synetors.Controls.DataSource
{
    public class DataSourceSpecialRow
    {
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        public DataSourceRowType RowType { get; set; }

        public object GetValue(string name)
        {
            object value;
            if (_values.TryGetValue(name, out value))
            {
                return value;
            }

            return null;
        }

        public void SetValue(string name, object value)
        {
            _values[name] = value;
        }

        /// <summary>
        /// For a shifted (pinned) row, the data item it repeats.
        /// </summary>
        public object TargetRow { get; set; }

        /// <summary>
        /// The group depth of a section row, 1 for the outermost group.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// The summaries of the section a header or summary row stands for.
        /// </summary>
        public ISummaryResult[] SummaryResults { get; set; }

        /// <summary>
        /// The grouped properties whose values this section row holds, outermost first.
        /// </summary>
        public string[] GetSectionKeys()
        {
            return new List<string>(_values.Keys).ToArray();
        }

        public object GetSectionValue(string name)
        {
            return GetValue(name);
        }
    }
}
