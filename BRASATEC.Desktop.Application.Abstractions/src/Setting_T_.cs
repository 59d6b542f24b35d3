/*
 * Pairs a changeable value with a default and range that cannot change, and checks the value
 * against the range at run time through dynamic comparison.
 */
namespace BRASATEC.Desktop.Application.Abstractions
{
    public class Setting<T>
    {
        public T Value { get; set; }
        public SettingDefaults<T> Defaults { get; private set; }
        public T Default
        {
            get => Defaults.Value;
        }
        public T Min
        {
            get => Defaults.Min;
        }
        public T Max
        {
            get => Defaults.Max;
        }

        /// <summary>
        /// Both bounds are inclusive: an IntegerSetting(5, 0, 10) with Value 12 is invalid, while
        /// 10 is valid; a T without &gt;= and &lt;= fails at run time.
        /// </summary>
        public bool IsValid { get => (dynamic)Value >= (dynamic)Min && (dynamic)Value <= (dynamic)Max; }

        /// <summary>
        /// The default is not checked against the range.
        /// </summary>
        public Setting(T defaultvalue, T min, T max)
        {
            Value = defaultvalue;
            Defaults = new SettingDefaults<T>(defaultvalue, min, max);
        }

        public static implicit operator T(Setting<T> s) => s.Value;
    }

    public class SettingDefaults<T>
    {
        public T Value { get; private set; }
        public T Min { get; private set; }
        public T Max { get; private set; }

        public SettingDefaults(T value, T min, T max)
        {
            Value = value;
            Min = min;
            Max = max;
        }
    }
}
