/*
 * Builds a table of three attributes and alternative-specific rules, turns them into the rules
 * view model with AltSpecRulesViewModel.Create, and writes them back with ToModel. It checks that
 * a rule's rows name the right levels and that the editable rule returns with the same levels and
 * conditional attributes.
 */
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Desktop.Wpf.AltSpecRules;
using Xunit;
using Attribute = BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute;

namespace BRASATEC.Desktop.Wpf.Tests
{
    public class AltSpecRulesTests
    {
        /// <summary>
        /// Test-only lists that satisfy the interfaces Create and ToModel take.
        /// </summary>
        private class Table : List<Attribute>, IAttributeTable
        {
        }

        private class Rules : List<AlternativeSpecificRule>, IAlternativeSpecificRuleInfo
        {
        }

        /// <summary>
        /// Each level is made with 0 as its second argument.
        /// </summary>
        private static Attribute Att(string label, params string[] levels)
        {
            var attribute = new Attribute { Label = label };
            attribute.AddRange(levels.Select(l => new AttributeLevel(l, 0)));
            return attribute;
        }

        private static AlternativeSpecificRule Rule(int primary, int level, params int[] conditional)
        {
            var rule = new AlternativeSpecificRule { PrimaryAttribute = primary };
            // Maps one level of the primary attribute to the sorted numbers of its conditional
            // attributes.
            rule.ConditionalAttsByLevel[level] = new SortedSet<int>(conditional);
            return rule;
        }

        [Fact]
        public void P47_RulesRoundTripThroughRowsKeepingTheirLevels()
        {
            var table = new Table { Att("Brand", "A", "B", "C"), Att("Price", "1", "2"), Att("Size", "S", "L") };
            var rule = Rule(1, 3, 2, 3);
            rule.ConditionalAttsByLevel[1] = new SortedSet<int> { 2 };
            var readOnly = new Rules { Rule(2, 1, 3) };

            var list = AltSpecRulesViewModel.Create(readOnly, new Rules { rule }, table, null, null);
            var saved = new Rules();
            list.ToModel(saved);

            // Primary attribute 1 is Brand, and level keys 1 and 3 show as A and C, so attributes
            // and levels are numbered from 1.
            Assert.Equal(new[] { "A", "C" }, list.AltSpecRules[1].Rows.Select(r => r.Level));
            // Only one rule reaches saved, although a read-only rule was also passed to Create.
            var back = Assert.Single(saved);
            Assert.Equal(1, back.PrimaryAttribute);
            Assert.Equal(new[] { 1, 3 }, back.ConditionalAttsByLevel.Keys);
            Assert.Equal(new[] { 2, 3 }, back.ConditionalAttsByLevel[3]);
        }
    }
}
