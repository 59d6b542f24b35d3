/*
 * Links a measure group to a dimension by cube, catalog, group and dimension names, with the
 * cardinality on each side, visibility, a fact-dimension flag, path and granularity.
 */
namespace Synetors.Olap.Core.Data
{
    internal class MeasureGroupDimension
    {
        public string CubeName { get; set; }

        public string CatalogName { get; set; }

        public string MeasureGroupName { get; set; }

        public string DimensionUniqueName { get; set; }

        public CardinalityType MeasureGroupCardinality { get; set; }

        public CardinalityType DimensionCardinality { get; set; }

        public bool IsDimensionVisible { get; set; }

        public bool IsFactDimension { get; set; }

        public string DimensionPath { get; set; }

        public string DimensionGranularity { get; set; }
    }
}
