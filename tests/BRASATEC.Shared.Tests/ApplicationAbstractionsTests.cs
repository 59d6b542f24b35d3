/*
 * Checks that an integer setting read from an attribute on a property rejects values outside its
 * range. Also checks that sorting an error-query list orders entries by severity (errors,
 * warnings, info, OK) and then by message text within the same severity.
 */
using BRASATEC.Desktop.Application.Abstractions;
using Xunit;

namespace BRASATEC.Shared.Tests
{
    public class ApplicationAbstractionsTests
    {
        private class Options
        {
            /// <summary>
            /// Default 5 with an allowed range of 1 to 10; the test later sets 11 to step out of
            /// that range.
            /// </summary>
            [IntegerSetting(5, 1, 10)]
            public int Draws { get; set; }
        }

        [Fact]
        public void B59_SettingsAreBoundedAndQueriesSortErrorsFirst()
        {
            Assert.True(IntegerSettingAttribute.GetSettings<Options>("Draws", out int def, out int min, out int max));
            var setting = new Setting<int>(def, min, max);
            Assert.True(setting.IsValid);
            setting.Value = 11;
            Assert.False(setting.IsValid);

            var list = new ErrorQueryList();
            list.Add(ErrorQueryType.OK, "fine");
            list.Add(ErrorQueryType.Info, "note");
            list.Add(ErrorQueryType.Warning, "b warning");
            list.Add(ErrorQueryType.Error, "broken");
            list.Add(ErrorQueryType.Warning, "a warning");
            // Sorting puts the two warnings in alphabetical order, "a warning" before "b warning",
            // after the single error.
            list.Sort();

            Assert.Equal(new[] { "broken", "a warning", "b warning", "note", "fine" }, list.ConvertAll(q => q.Message).ToArray());
        }
    }
}
