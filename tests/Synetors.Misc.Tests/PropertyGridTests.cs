/*
 * Checks helpers used by the property grid. They read display attributes with defaults, report
 * type facts for editors, expose list items as custom properties, evaluate filter conditions and
 * keep a tree-backed list in order. Sample supplies properties with and without attributes.
 * TrackedList gives the tree list a dictionary from item to node, so IndexOf can start from an
 * item's node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PropertyGrid.ViewModel;
using Synetors.Controls.Editors;
using Synetors.Documents.RichText;
using Synetors.Windows.Controls;
using Xunit;

namespace Synetors.Misc.Tests
{
    public class PropertyGridTests
    {
        /// <summary>
        /// Each property covers one case: full display attributes, hidden and not mergeable,
        /// read-only by attribute, read-only by private setter, and a list type.
        /// </summary>
        public class Sample
        {
            [Category("Layout"), Description("How wide"), DisplayName("Width (px)")]
            public int Width { get; set; }

            [Browsable(false), MergableProperty(false)]
            public string Hidden { get; set; }

            [ReadOnly(true)]
            public string Fixed { get; set; }

            public string Guarded { get; private set; }

            public List<int> Numbers { get; set; }
        }

        [Fact]
        public void S138_PropertyAttributesAreReadWithTheirDefaults()
        {
            var width = typeof(Sample).GetProperty("Width");
            var hidden = typeof(Sample).GetProperty("Hidden");

            Assert.Equal(new[] { "Layout", "How wide", "Width (px)" }, new[] { width.CategoryNameAttributeValue(), width.DescriptionAttributeValue(), width.DisplayNameAttributeValue() });
            // With no attributes the category falls back to "Misc", and the description and
            // display name fall back to empty strings.
            Assert.Equal(new[] { "Misc", "", "" }, new[] { hidden.CategoryNameAttributeValue(), hidden.DescriptionAttributeValue(), hidden.DisplayNameAttributeValue() });
            Assert.Equal(new[] { true, false }, new[] { width.IsBrowsableAttributeValue(), hidden.IsBrowsableAttributeValue() });
            // Mergability is read through a TypeDescriptor property descriptor here, not through
            // reflection.
            Assert.Equal(new[] { true, false }, new[] { width.IsMergableAttributeValue(), TypeDescriptor.GetProperties(typeof(Sample))["Hidden"].IsMergableAttributeValue() });
            // A private setter counts as read-only, the same as an explicit ReadOnly attribute.
            Assert.Equal(new[] { false, true, true }, new[] { "Width", "Fixed", "Guarded" }.Select(n => typeof(Sample).GetProperty(n).IsReadOnly()));
        }

        [Fact]
        public void S138_TypeFactsForEditorsAndLists()
        {
            Assert.Equal(typeof(int), typeof(List<int>).GetICollectionGenericType());
            // String is enumerable but does not implement ICollection<T>, so there is no element
            // type.
            Assert.Null(typeof(string).GetICollectionGenericType());
            Assert.Equal(typeof(int), PropertyGridUtilities.GetListTypeFromPropertyType(typeof(List<int>)));
            Assert.Equal("<String,Int32>", PropertyGridUtilities.GetGenericTypeArgumentsAsString(typeof(Dictionary<string, int>)));
            Assert.True(typeof(int?).IsNullableType());
            Assert.False(typeof(string).HasPublicParameterlessConstructor());
            Assert.True(typeof(Sample).HasPublicParameterlessConstructor());
            Assert.True(PropertyGridUtilities.GetIsAttachedPropertyName("Grid.Row"));
            // 0.1 + 0.2 is 0.30000000000000004 in double, so an exact comparison would fail where
            // this one passes.
            Assert.True(PropertyGridUtilities.DoublesAreClose(0.1 + 0.2, 0.3));
        }

        [Fact]
        public void X07_ListItemsAreEditableCustomProperties()
        {
            // Given a first name, the view model exposes a first-name and a last-name property
            // under the "Personal Data" category.
            var owner = new ListGenericViewModel("First");
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(owner);
            string changed = null;
            owner.Properties[0].PropertyChanged += (s, e) => changed = e.PropertyName;

            Assert.Equal(new[] { "First Name", "Last Name" }, properties.Cast<PropertyDescriptor>().Select(p => p.DisplayName));
            Assert.All(properties.Cast<PropertyDescriptor>(), p => Assert.Equal("Personal Data", p.Category));
            Assert.Equal("First", properties[0].GetValue(owner));
            Assert.Equal(typeof(string), properties[1].PropertyType);
            Assert.False(properties[0].IsReadOnly);

            // Setting through the descriptor writes the underlying property object and raises its
            // change under the name "Value".
            properties[0].SetValue(owner, "Jane");

            Assert.Equal("Jane", owner.Properties[0].Value);
            Assert.Equal("Value", changed);
        }
    
        /// <summary>
        /// The filter text "name | WID" becomes what XamPropertyGrid.CreateFilterConditionFromFilterText
        /// builds: an Or group of Contains tests on the display name, evaluated as the grid's items
        /// evaluate it (case-insensitive text).
        /// </summary>
        [Fact]
        public void X06_FilterTextMatchesDisplayNamesIgnoringCase()
        {
            var filter = new PropertyGridConditionGroup { LogicalOperator = LogicalOperator.Or };
            filter.Add(new PropertyGridComparisonCondition(ComparisonOperator.Contains, "name") { OperandSource = PropertyGridFilterOperandSource.DisplayName });
            filter.Add(new PropertyGridComparisonCondition(ComparisonOperator.Contains, "WID") { OperandSource = PropertyGridFilterOperandSource.DisplayName });
            var context = new ItemEvaluationContext();

            Assert.Equal(new[] { true, true, true, false },
                new[] { "First Name", "Last Name", "Width (px)", "Height" }.Select(n => filter.IsMatch(n, context)));
            // The complement inverts the Or group, so a name the group matches fails.
            Assert.False(new PropertyGridComplementCondition(filter).IsMatch("Last Name", context));

            var both = new ConditionGroup { LogicalOperator = LogicalOperator.And };
            both.Add(filter);
            // This plain condition also matches "First Name" against "first", so the context's
            // case-insensitive text applies outside the property-grid condition types too.
            both.Add(new ComparisonCondition(ComparisonOperator.StartsWith, "first"));
            Assert.Equal(new[] { true, false }, new[] { "First Name", "Last Name" }.Select(n => both.IsMatch(n, context)));
            // An empty And group matches anything; an empty Or group matches nothing.
            Assert.True(new ConditionGroup().IsMatch("any", context));
            Assert.False(new ConditionGroup { LogicalOperator = LogicalOperator.Or }.IsMatch("any", context));
        }

        [Fact]
        public void X06_ComparisonsUseTheValuesTypeUnlessTextIsPreferred()
        {
            // Without a context "10" is compared as a number, 9 < 10; with the context both sides
            // are text, and "9" sorts after "10".
            Assert.True(new ComparisonCondition(ComparisonOperator.LessThan, "10").IsMatch(9, null));
            Assert.False(new ComparisonCondition(ComparisonOperator.LessThan, "10").IsMatch(9, new ItemEvaluationContext()));
            // The Like pattern matches only when the evaluation context is given.
            Assert.True(new ComparisonCondition(ComparisonOperator.Like, "w*d?h").IsMatch("Width", new ItemEvaluationContext()));
            Assert.False(new ComparisonCondition(ComparisonOperator.Like, "w*d?h").IsMatch("Width", null));
            Assert.True(new ComparisonCondition(ComparisonOperator.In, new[] { 1, 2, 3 }).IsMatch(2, null));
            Assert.True(new ComparisonCondition(ComparisonOperator.Equals, null).IsMatch(null, null));
            // A null operand sorts below 0, so GreaterThan null matches.
            Assert.True(new ComparisonCondition(ComparisonOperator.GreaterThan, null).IsMatch(0, null));
        }

        /// <summary>
        /// An empty subclass that closes the tree list's generic node type.
        /// </summary>
        private class ItemNode : TreeList<ItemNode, string>.Node
        {
        }

        /// <summary>
        /// A list that, like the grid's FlatItemList, keeps each item's node so IndexOf climbs the tree.
        /// </summary>
        private class TrackedList : TreeList<ItemNode, string>
        {
            /// <summary>
            /// Maps each item to its node; items must be unique because they are dictionary keys.
            /// </summary>
            private readonly Dictionary<string, ItemNode> _nodes = new Dictionary<string, ItemNode>();

            protected override bool NodeHasParentOverride => true;

            protected override bool TrackNodesOnItemsOverride => true;

            protected override ItemNode GetItemNode(string item) => _nodes.TryGetValue(item, out var node) ? node : null;

            /// <summary>
            /// A null node means the item has left the list, so its entry is dropped rather than
            /// stored.
            /// </summary>
            protected override void SetItemNode(string item, ItemNode node)
            {
                if (node == null)
                    _nodes.Remove(item);
                else
                    _nodes[item] = node;
            }
        }

        /// <summary>
        /// The grid's item list rests on the tree list: items stay in list order however they are
        /// inserted (appends deepen the tree until it is rebuilt), and an item's index is found from its node.
        /// </summary>
        [Fact]
        public void X06_TreeListKeepsListOrderAndFindsIndexesFromNodes()
        {
            var list = new TrackedList();
            var expected = new List<string>();
            for (int i = 0; i < 300; i++)
            {
                // The three cases cycle: append, insert at the front, insert in the middle (i = 2
                // inserts at 2 / 2 = 1).
                int index = i % 3 == 0 ? expected.Count : i % 3 == 1 ? 0 : expected.Count / 2;
                list.Insert(index, "item" + i);
                expected.Insert(index, "item" + i);
            }

            // The item is captured before RemoveRange takes positions 10 to 59, so it can be
            // looked up once it is gone.
            string removed = expected[10];
            list.RemoveRange(10, 50);
            expected.RemoveRange(10, 50);
            list.InsertRange(5, new[] { "a", "b" });
            expected.InsertRange(5, new[] { "a", "b" });

            Assert.Equal(expected, list.ToList());
            Assert.Equal(expected.Count, list.Count);
            // IndexOf must give each item's position, and must stay right after the removal and
            // insertion.
            Assert.Equal(Enumerable.Range(0, expected.Count), expected.Select(list.IndexOf));
            Assert.Equal(expected, Enumerable.Range(0, expected.Count).Select(i => list[i]));
            // The removed item's node entry was cleared, so it is not found.
            Assert.Equal(-1, list.IndexOf(removed));
        }
    }
}
