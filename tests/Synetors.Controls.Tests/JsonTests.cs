/*
 * Checks the JSON reader and writer: text is parsed into a tree of objects, arrays and values,
 * read through typed getters, then written back with ToJson and parsed again to show that nothing
 * is lost.
 */
using Synetors.Controls.Description;
using Xunit;

namespace Synetors.Controls.Tests
{
    public class JsonTests
    {
        [Fact]
        public void S61_JsonTextParsesIntoADomAndWritesBack()
        {
            var parsed = (JsonDictionaryObject)new JsonDictionaryParser().Parse(
                "{ \"name\": \"v\\u0041 \\\"q\\\"\\n\", \"size\": -2.5e1, \"on\": true, \"none\": null, \"list\": [1, {\"k\": \"x\"}] }");

            Assert.Equal("vA \"q\"\n", parsed.GetString("name"));
            // The exponent form -2.5e1 must read as -2.5 × 10 = -25.
            Assert.Equal(-25.0, parsed.GetNumber("size"));
            Assert.True(parsed.GetBoolean("on"));
            Assert.Equal(JsonDictionaryValueType.NullValue, ((JsonDictionaryValue)parsed["none"]).Type);
            var list = (JsonDictionaryArray)parsed["list"];
            Assert.Equal("x", ((JsonDictionaryObject)list.Items[1]).GetString("k"));

            // What is written reads back the same.
            var again = (JsonDictionaryObject)new JsonDictionaryParser().Parse(parsed.ToJson());
            Assert.Equal("vA \"q\"\n", again.GetString("name"));
            // Keys must come back in the order they were written, not sorted.
            Assert.Equal(new[] { "name", "size", "on", "none", "list" }, again.GetKeys());
            // Writing the reparsed tree must give the same text as the first write.
            Assert.Equal(parsed.ToJson(), again.ToJson());
        }

        [Fact]
        public void S61_JsonParsesKeywordLikeNamesAndFractionsUnderAnyCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // This culture uses a comma as its decimal separator, so 1.5 still reading as 1.5
            // shows that numbers are parsed independently of the thread's culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The keys are unquoted and begin with null, true or false, yet each must be read
                // whole as a name rather than as a keyword.
                var parsed = (JsonDictionaryObject)new JsonDictionaryParser().Parse("{ nullable: 1.5, trueName: true, falsey: null }");

                Assert.Equal(new[] { "nullable", "trueName", "falsey" }, parsed.GetKeys());
                Assert.Equal(1.5, parsed.GetNumber("nullable"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
