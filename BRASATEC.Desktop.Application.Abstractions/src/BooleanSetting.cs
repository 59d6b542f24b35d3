/*
 * Holds a boolean setting's changeable value beside the default it started from, and can be read
 * directly as a bool.
 */
namespace BRASATEC.Desktop.Application.Abstractions
{
    public class BooleanSetting
    {
        public bool Value { get; set; }
        public bool Default { get; private set; }

        public BooleanSetting(bool bDefault)
        {
            Value= bDefault;
            Default = bDefault;
        }

        public static implicit operator bool(BooleanSetting b) => b.Value;
    }
}
