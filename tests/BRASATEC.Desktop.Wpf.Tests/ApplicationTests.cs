/*
 * Tests for WPF application helpers: value-change events and key renaming in the dynamic
 * dictionary collection, range checks in the numeric setting view model, and result notification
 * from NotifyTaskCompletion. The last test covers a user interaction that collects error messages
 * instead of asking.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRASATEC.Desktop.Application.Abstractions;
using BRASATEC.Desktop.Wpf.Application;
using Xunit;

namespace BRASATEC.Desktop.Wpf.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void P38_CollectionReportsEachValueChangeOnceAndRenamesKeys()
        {
            var first = new BindableDynamicDictionary(new Dictionary<string, object> { ["Label"] = "a" });
            var collection = new DynamicDictionaryCollection(new[] { first });
            var added = new BindableDynamicDictionary(new Dictionary<string, object> { ["Label"] = "b" });
            // This item is added after construction, and its change is still reported below.
            collection.Add(added);
            var changes = new List<string>();
            collection.DictionaryValueChanged += (s, e) => changes.Add($"{e.Key}:{e.OldValue}>{e.NewValue}");

            first["Label"] = "x";
            added["Label"] = "y";
            // The rename raises no value change, so only the two edits are recorded, and the value
            // stays under the new key.
            collection.ChangeKey("Label", "Name");

            Assert.Equal(new[] { "Label:a>x", "Label:b>y" }, changes);
            Assert.Equal("y", collection[1]["Name"]);
            // The old key is gone from the member names.
            Assert.Equal(new[] { "Name" }, collection.GetDynamicMemberNames());
        }

        /// <summary>
        /// With initial 3 and bounds 1 to 10, 5 passes, 12 is out of range, and x and a blank are
        /// rejected. ValidatedValue is null whenever the text is invalid.
        /// </summary>
        [Theory]
        [InlineData("5", true, 5)]
        [InlineData("12", false, null)]
        [InlineData("x", false, null)]
        [InlineData("", false, null)]
        public void P39_NumericSettingValidatesRange(string text, bool valid, int? expected)
        {
            var setting = new ValidatingNumericSettingViewModel<int>(3, 1, 10) { Value = text };

            Assert.Equal(valid, setting.IsValid);
            Assert.Equal(expected, setting.ValidatedValue);
        }

        [Fact]
        public void P39_BlankNullableSettingStartsValid()
        {
            // Nullable with no initial value or bounds: a blank is valid and gives null.
            var setting = new ValidatingNumericSettingViewModel<double>(null, null, null, isNullable: true);

            Assert.True(setting.IsValid);
            Assert.Null(setting.ValidatedValue);
        }

        [Fact]
        public async Task P40_TaskCompletionNotifiesResult()
        {
            var source = new TaskCompletionSource<int>();
            var watcher = new NotifyTaskCompletion<int>(source.Task);
            var resultRaised = new TaskCompletionSource<bool>();
            // Completion may be reported on another thread, so the test waits on a
            // TaskCompletionSource with a timeout.
            watcher.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(watcher.Result)) resultRaised.TrySetResult(true); };

            source.SetResult(7);

            Assert.Same(resultRaised.Task, await Task.WhenAny(resultRaised.Task, Task.Delay(5000)));
            Assert.True(watcher.IsSuccessfullyCompleted);
            Assert.Equal(7, watcher.Result);
        }

        [Fact]
        public void P43_ErrorAggregatorCollectsMessagesAndAnswersOk()
        {
            IUserInteraction interaction = new ErrorAggregatorUserInteraction();

            // Even when YesNo is asked, the answer is OK. Only the message is kept; the caption is
            // not.
            var result = interaction.Present("Disk full", "Save", UserInteractionOption.YesNo, UserInteractionIcon.Stop);

            Assert.Equal(UserInteractionResult.OK, result);
            Assert.Equal(new[] { "Disk full" }, ((ErrorAggregatorUserInteraction)interaction).Errors);
        }
    }
}
