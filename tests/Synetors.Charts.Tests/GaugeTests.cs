using Synetors.Controls.Gauges;
using Xunit;

namespace Synetors.Charts.Tests
{
    public class GaugeTests
    {
        [Fact]
        public void S113_LinearScalerMapsValuesToTheExtentAndBack()
        {
            var scaler = new LinearGraphScaler(0, 100, 0, 300, false);
            Assert.Equal(100, scaler.Scale(33.333));
            Assert.Equal(50, scaler.Unscale(150));

            var inverted = new LinearGraphScaler(0, 100, 0, 300, true);
            Assert.Equal(300, inverted.Scale(0));
            Assert.Equal(25, inverted.Unscale(225));
        }
    }
}
