/*
 * Checks description objects in four ways: writing a description tree to JSON and reading it back,
 * encoding renderer method calls, decoding returned arrays, and resolving paths into a tree.
 * Context builds a WPF type description context with the conditional style and its property
 * metadata registered. Style builds a style with two property entries. The first and last tests
 * start from these two helpers. Two tests register a single metadata type in a new context and
 * check that an object serialized there reads back without warnings.
 */
using Synetors.Controls.Description;
using Xunit;

namespace Synetors.Controls.Tests
{
    public class DescriptionTests
    {
        private static TypeDescriptionContext Context()
        {
            var context = new TypeDescriptionContext(TypeDescriptionPlatform.WPF);
            // Both the style and its property entry are registered, so the context has metadata
            // for the outer object and for the items of its Properties array.
            GridConditionalStyleDescriptionMetadata.Register(context);
            GridConditionalStylePropertyDescriptionMetadata.Register(context);
            return context;
        }

        private static GridConditionalStyleDescription Style()
        {
            // The two entries fill different fields. The first has a StylingType and a
            // DoubleValue, the second an IntValue and ShouldSetValue, so the round trip covers
            // each kind.
            return new GridConditionalStyleDescription
            {
                StyleKey = "hot",
                IsTransitionInEnabled = true,
                Properties = new[]
                {
                    new GridConditionalStylePropertyDescription { PropertyName = "Background", StylingType = "ScaledValue", DoubleValue = 2.5 },
                    new GridConditionalStylePropertyDescription { PropertyName = "Foreground", IntValue = 7, ShouldSetValue = true },
                },
            };
        }

        [Fact]
        public void S62_DescriptionTreeWritesToJsonAndReadsBack()
        {
            var context = Context();
            string json = new DescriptionSerializer().Serialize(context, Style());
            // The JSON names the type GridConditionalStyle, without the Description suffix, and
            // puts one space after the colon.
            Assert.Contains("\"type\": \"GridConditionalStyle\"", json);

            var result = new DescriptionSerializer().Deserialize(context, json);
            Assert.Empty(result.Warnings);
            var back = (GridConditionalStyleDescription)result.Result;
            Assert.Equal("hot", back.StyleKey);
            Assert.True(back.IsTransitionInEnabled);
            Assert.Equal(2, back.Properties.Length);
            Assert.Equal("ScaledValue", back.Properties[0].StylingType);
            Assert.Equal(2.5, back.Properties[0].DoubleValue);
            Assert.Equal(7, back.Properties[1].IntValue);
            Assert.True(back.Properties[1].ShouldSetValue);
            // Serializing the read-back object must give the identical string, so no field is lost
            // or changed in either direction.
            Assert.Equal(json, new DescriptionSerializer().Serialize(context, back));
        }

        [Fact]
        public void S62_SeriesLayerOverlaysReadBackInAFreshContext()
        {
            // A new context with only the layer metadata registered. The overlay items nested
            // inside must still read back as their own type.
            var context = new TypeDescriptionContext(TypeDescriptionPlatform.WPF);
            SeriesLayerDescriptionMetadata.Register(context);
            var layer = new SeriesLayerDescription { PropertyOverlays = new[] { new SeriesLayerPropertyOverlayDescription { PropertyName = "Brush" } } };

            var result = new DescriptionSerializer().Deserialize(context, new DescriptionSerializer().Serialize(context, layer));
            Assert.Empty(result.Warnings);
            Assert.Equal("Brush", ((SeriesLayerDescription)result.Result).PropertyOverlays[0].PropertyName);
        }

        [Fact]
        public void S62_PropertyEditorObjectPropertiesReadBackInAFreshContext()
        {
            // As above, but for an editor object whose Properties array holds property
            // descriptions.
            var context = new TypeDescriptionContext(TypeDescriptionPlatform.WPF);
            PropertyEditorDescriptionObjectDescriptionMetadata.Register(context);
            var editorObject = new PropertyEditorDescriptionObjectDescription { Properties = new[] { new PropertyEditorPropertyDescriptionDescription { PropertyPath = "Brush" } } };

            var result = new DescriptionSerializer().Deserialize(context, new DescriptionSerializer().Serialize(context, editorObject));
            Assert.Empty(result.Warnings);
            Assert.Equal("Brush", ((PropertyEditorDescriptionObjectDescription)result.Result).Properties[0].PropertyPath);
        }

        [Fact]
        public void S62_BoolMethodArgumentIsSentAsBoolean()
        {
            // The builder names the method, opens one argument, gives it the boolean true and
            // returns the whole call as a JSON string.
            string call = ComponentRendererMethodHelper.Call("SetEnabled").Argument().AsBool(true).Build();

            // The string is parsed back to reach the first item of its args array and to check how
            // that value was tagged.
            var arg = (JsonDictionaryObject)((JsonDictionaryArray)((JsonDictionaryObject)new JsonDictionaryParser().Parse(call))["args"]).Items[0];
            Assert.Equal("Boolean", arg.GetString("knownType"));
            Assert.True(arg.GetBoolean("value"));
        }

        [Fact]
        public void S62_PrimitiveArrayResultKeepsNumbersStringsAndReferences()
        {
            // The result array mixes a number, a string and an object with refType and id. The
            // object comes back as an EmbeddedRefDescription whose Value is the id.
            object[] values = ComponentRendererMethodHelper.ReturnAsPrimitiveArray("{ \"result\": [1.5, \"a\", { \"refType\": \"name\", \"id\": \"chart1\" }] }");

            Assert.Equal(1.5, values[0]);
            Assert.Equal("a", values[1]);
            Assert.Equal("chart1", ((EmbeddedRefDescription)values[2]).Value);
        }

        /// <summary>
        /// Three path forms: a plain property, an indexed array item, and a wildcard over the array
        /// filtered by type name, whose first result is the first entry.
        /// </summary>
        [Theory]
        [InlineData("styleKey", "hot")]
        [InlineData("properties[1].propertyName", "Foreground")]
        [InlineData("properties[* as GridConditionalStylePropertyDescription].propertyName", "Background")]
        public void S62_DescriptionPathsFindValues(string path, string expected)
        {
            // The path text is parsed, then evaluated against a fresh style in a fresh context,
            // and only the first result is compared.
            var results = new DescriptionPathEvaluator().Evaluate(Context(), Style(), new DescriptionPathParser().Parse(path));
            Assert.Equal(expected, results[0].Result);
        }
    }
}
