/*
 * Round-trips an object holding a string and a list of doubles through JsonSerializer.ToString and
 * FromString.
 */
using System.Collections.Generic;
using BRASATEC.Data;
using Xunit;

namespace BRASATEC.Core.Tests
{
    public class JsonSerializerTests
    {
        public class Sample
        {
            public string Name { get; set; }
            public List<double> Values { get; set; }
        }

        [Fact]
        public void B42_ObjectRoundTripsThroughJsonText()
        {
            var text = JsonSerializer.ToString(new Sample { Name = "Brand", Values = new List<double> { 1.5, -2 } });
            var back = JsonSerializer.FromString<Sample>(text);
            Assert.Equal("Brand", back.Name);
            // The lists are compared element by element, so order and the negative value must both
            // survive.
            Assert.Equal(new List<double> { 1.5, -2 }, back.Values);
        }
    }
}
