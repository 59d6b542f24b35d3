/*
 * Plain record of a measure's names, caption and description, the name of its measure group, its
 * aggregator type, default format string and display folder.
 */
namespace Synetors.Olap.Core.Data
{
    internal class Measure : ICoreOlapElement
    {
        #region ICoreOlapElement Members

        public string Name { get; set; }

        public string UniqueName { get; set; }

        public string Caption { get; set; }

        public string Description { get; set; }

        public string MeasureGroupName { get; set; }

        public AggregatorType AggregatorType { get; set; }

        public string DefaultFormatString { get; set; }

        public string MeasureDisplayFolder { get; set; }

        #endregion
    }
}
