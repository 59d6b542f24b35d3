/*
 * Tests for segmentation: the tri-state check tree of SegmentVariableViewModel and of
 * SegmentsViewModel, and cloning a partly checked tree. The last two tests cover
 * SegmentMenuToolViewModel. It builds segment and weight options from a demographic provider and a
 * settings dictionary and leaves out the names hidden in settings. It raises
 * SegmentationDirtyEvent when a choice changes.
 */
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Data.XmlSerializers.Core;
using BRASATEC.Desktop.Wpf.Data.Segmentation;
using Xunit;

namespace BRASATEC.Desktop.Wpf.Tests
{
    public class SegmentationTests
    {
        /// <summary>
        /// Stub provider whose variables the test sets; GetRespondent returns no data.
        /// </summary>
        private class Demographics : IDemographicProvider
        {
            public IEnumerable<DemographicVariable> DemographicVariables { get; set; }

            public Dictionary<string, string> GetRespondent(string id) => null;
        }

        [Fact]
        public void P26_CategoryTreeIsTriStateAndReportsDirty()
        {
            var region = new SegmentVariableViewModel(null, "Region", false);
            var north = new SegmentVariableViewModel(region, "North", false);
            var south = new SegmentVariableViewModel(region, "South", false);
            region.SubCategories.Add(north);
            region.SubCategories.Add(south);
            int dirty = 0;
            region.IsDirtyChanged += (s, e) => dirty++;

            north.IsChecked = true;
            // With one of two children checked, the parent reads null, the mixed state.
            Assert.Null(region.IsChecked);
            south.IsChecked = true;
            Assert.True(region.IsChecked);
            // Setting the parent pushes the value down to every child.
            region.IsChecked = false;
            Assert.False(north.IsChecked);
            Assert.False(south.IsChecked);
            Assert.True(dirty > 0);

            var oldTree = new SegmentsViewModel { Name = "Age" };
            oldTree.SubCategories.Add(new SegmentsViewModel(oldTree) { Name = "Young" });
            // The SegmentsViewModel tree also pushes a parent's check down to its child.
            oldTree.IsChecked = true;
            Assert.True(oldTree.SubCategories[0].IsChecked);
        }

        [Fact]
        public void P26_CopyOfAPartlyCheckedTreeStaysPartlyChecked()
        {
            var region = new SegmentVariableViewModel(null, "Region", false);
            region.SubCategories.Add(new SegmentVariableViewModel(region, "North", false));
            region.SubCategories.Add(new SegmentVariableViewModel(region, "South", false));
            region.SubCategories[1].IsChecked = true;

            var copy = region.Clone();

            // The clone is still partly checked, with each child's state kept.
            Assert.Null(copy.IsChecked);
            Assert.Equal(new bool?[] { false, true }, copy.SubCategories.Select(s => s.IsChecked));
        }

        [Fact]
        public void P27_MenuToolListsVisibleSegmentsAndWeights()
        {
            var demographics = new Demographics
            {
                DemographicVariables = new[]
                {
                    new DemographicVariable("Region", VariableType.Nominal, new DemographicVariable.Category("North", "1"), new DemographicVariable.Category("South", "2")),
                    new DemographicVariable("Age", VariableType.Ordinal, new DemographicVariable.Category("Young", "1")),
                    new DemographicVariable("Income", VariableType.Numeric),
                    new DemographicVariable("Panel", VariableType.NominalWeightCutoff),
                }
            };
            // Hidden segment and weight names are stored as XML-serialised string arrays under
            // these keys.
            var settings = new Dictionary<string, string>
            {
                ["HiddenSegments"] = XmlSerializer<string[]>.WriteToString(new[] { "Age" }, ""),
                ["HiddenWeights"] = XmlSerializer<string[]>.WriteToString(new[] { "Panel" }, ""),
            };

            var tool = new SegmentMenuToolViewModel(demographics, settings, null);
            int dirty = 0;
            tool.Events.GetEvent<SegmentationDirtyEvent>().Subscribe(() => dirty++);
            // Checks South, the second category of Region.
            tool.SegmentOptions[0].SubCategories[1].IsChecked = true;

            // Region is the only segment left: Age is hidden by the settings, and neither Income
            // nor Panel shows as a segment.
            Assert.Equal(new[] { "Region" }, tool.SegmentOptions.Select(s => s.Name));
            Assert.Equal(new[] { "North", "South" }, tool.SegmentOptions[0].SubCategories.Select(s => s.Name));
            // Weights start with a "None" entry, checked by default, followed by Income; Panel is
            // hidden by the settings.
            Assert.Equal(new[] { "None", "Income" }, tool.WeightOptions.Select(w => w.Label));
            Assert.True(tool.WeightOptions[0].IsChecked);
            Assert.True(dirty > 0);
        }

        [Fact]
        public void P27_WeightPickedRightAfterOpeningMarksTheSegmentationDirty()
        {
            var demographics = new Demographics
            {
                DemographicVariables = new[] { new DemographicVariable("Income", VariableType.Numeric) }
            };
            var tool = new SegmentMenuToolViewModel(demographics, new Dictionary<string, string>(), null);
            int dirty = 0;
            tool.Events.GetEvent<SegmentationDirtyEvent>().Subscribe(() => dirty++);

            // Index 1 is Income, after None; picking it raises exactly one dirty event.
            tool.WeightOptions[1].IsChecked = true;

            Assert.Equal(1, dirty);
        }
    }
}
