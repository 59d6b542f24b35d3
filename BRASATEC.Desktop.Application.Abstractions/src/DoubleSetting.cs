/*
 * A Setting<double> built from its default, minimum and maximum.
 */
namespace BRASATEC.Desktop.Application.Abstractions
{
    public class DoubleSetting : Setting<double>
    {
        public DoubleSetting(double defaultvalue, double min, double max) : base(defaultvalue, min, max)
        {
        }
    }
}
