/*
 * A Setting<int> built from its default, minimum and maximum.
 */
namespace BRASATEC.Desktop.Application.Abstractions
{
    public class IntegerSetting : Setting<int>
    {
        public IntegerSetting(int defaultvalue, int min, int max) : base(defaultvalue, min, max)
        {
        }
    }
}
