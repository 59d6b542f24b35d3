using System.Collections.Generic;

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// One section (group) of the target data source as the aggregated provider gathers it: the
    /// grouped properties and their values (outermost first), the data rows under it and its
    /// summaries, kept index-aligned in the four summary lists.
    /// </summary>
    class AggregatedDataProviderLayerInfo
    {
        private List<object> _rows = new List<object>();
        private List<string> _summaryKeys = new List<string>();
        private List<string> _summaryAlias = new List<string>();
        private List<object> _summaryValues = new List<object>();
        private List<DataSourceSummaryOperand> _summaryOperands = new List<DataSourceSummaryOperand>();

        public List<string> LayerKeys { get; set; }

        public List<object> LayerValues { get; set; }

        public List<object> Rows { get { return _rows; } }

        /// <summary>
        /// A top-level section holds every row of its group, so its rows are the group's drill
        /// items; deeper sections hold a part of them.
        /// </summary>
        public bool FullLayer
        {
            get { return LayerKeys != null && LayerKeys.Count == 1; }
        }

        public List<string> SummaryKeys { get { return _summaryKeys; } }

        public List<string> SummaryAlias { get { return _summaryAlias; } }

        public List<object> SummaryValues { get { return _summaryValues; } }

        public List<DataSourceSummaryOperand> SummaryOperands { get { return _summaryOperands; } }

        public void PushSummary(string propertyName, string alias, DataSourceSummaryOperand operand, object value)
        {
            SummaryKeys.Add(propertyName);
            SummaryAlias.Add(alias);
            SummaryOperands.Add(operand);
            SummaryValues.Add(value);
        }
    }
}
