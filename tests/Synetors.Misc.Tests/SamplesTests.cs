/*
 * Checks the operator lists that validation-rule samples offer per value type, and publish and
 * subscribe through the shared event aggregator.
 */
using System;
using System.Linq;
using Synetors.ColorTuner.EventAggregator;
using Synetors.ColorTuner.Messages;
using WpfApp3;
using WpfApp3.Operations;
using Xunit;

namespace Synetors.Misc.Tests
{
    public class SamplesTests
    {
        [Theory]
        [InlineData(OperatorType.String, "== != ? = ?")]
        [InlineData(OperatorType.Double, "== != > >= < <=")]
        [InlineData(OperatorType.Enum, "== !=")]
        public void X03_OperatorsOfferedPerValueType(OperatorType type, string expected)
        {
            // The short descriptions for each type are joined with spaces in the order the list
            // yields them.
            Assert.Equal(expected, string.Join(" ", new Operators(type).Select(o => o.ShortDescription)));
        }

        [Fact]
        public void X03_NewRuleOffersDateOperatorsAndUnknownTypesAreRefused()
        {
            var rule = new ValidationRuleViewModel();

            // A new rule offers the six ordered comparisons, the set the test name gives to dates.
            Assert.Equal(
                new[] { RuleOperator.Equal, RuleOperator.NotEqual, RuleOperator.GreaterThan, RuleOperator.GreaterThanOrEqual, RuleOperator.LessThan, RuleOperator.LessThanOrEqual },
                rule.Operators.Select(o => o.RuleOperator).ToArray());
            // String lists its three text operators after its first two entries.
            Assert.Equal(new[] { "contains", "ends with", "starts with" }, new Operators(OperatorType.String).Skip(2).Select(o => o.LongDescription));
            // 42 is not a defined OperatorType, so the constructor refuses it.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Operators((OperatorType)42));
        }

        [Fact]
        public void S149_MessagesReachSubscribersUntilTheyUnsubscribe()
        {
            var receiver = new object();
            var received = new System.Collections.Generic.List<string>();
            Action<MessageBoxMessage> action = m => received.Add(m.Message);
            // The same receiver subscribes twice, once to MessageBoxMessage and once to plain
            // strings.
            EventAggregator.Default.Subscribe(receiver, action);
            EventAggregator.Default.Subscribe<string>(receiver, s => received.Add("string " + s));

            EventAggregator.Default.Publish(new MessageBoxMessage("one"));
            // From here on "two" reaches no one; the string subscription still gets "three".
            EventAggregator.Default.UnSubscribe(receiver, action);
            EventAggregator.Default.Publish(new MessageBoxMessage("two"));
            EventAggregator.Default.Publish("three");
            // A null action also ends the string subscription, so "four" is not received.
            EventAggregator.Default.UnSubscribe<string>(receiver, null);
            EventAggregator.Default.Publish("four");

            Assert.Equal(new[] { "one", "string three" }, received);
            // Keeps the receiver reachable to this point, so the result does not depend on when it
            // could be collected.
            GC.KeepAlive(receiver);
        }
    }
}
