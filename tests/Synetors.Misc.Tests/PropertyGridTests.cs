using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PropertyGrid.ViewModel;
using Synetors.Controls.Editors;
using Xunit;

namespace Synetors.Misc.Tests
{
    public class PropertyGridTests
    {
        public class Sample
        {
            [Category("Layout"), Description("How wide"), DisplayName("Width (px)")]
            public int Width { get; set; }

            [Browsable(false), MergableProperty(false)]
            public string Hidden { get; set; }

            [ReadOnly(true)]
            public string Fixed { get; set; }

            public string Guarded { get; private set; }

            public List<int> Numbers { get; set; }
        }

        [Fact]
        public void S138_PropertyAttributesAreReadWithTheirDefaults()
        {
            var width = typeof(Sample).GetProperty("Width");
            var hidden = typeof(Sample).GetProperty("Hidden");

            Assert.Equal(new[] { "Layout", "How wide", "Width (px)" }, new[] { width.CategoryNameAttributeValue(), width.DescriptionAttributeValue(), width.DisplayNameAttributeValue() });
            Assert.Equal(new[] { "Misc", "", "" }, new[] { hidden.CategoryNameAttributeValue(), hidden.DescriptionAttributeValue(), hidden.DisplayNameAttributeValue() });
            Assert.Equal(new[] { true, false }, new[] { width.IsBrowsableAttributeValue(), hidden.IsBrowsableAttributeValue() });
            Assert.Equal(new[] { true, false }, new[] { width.IsMergableAttributeValue(), TypeDescriptor.GetProperties(typeof(Sample))["Hidden"].IsMergableAttributeValue() });
            Assert.Equal(new[] { false, true, true }, new[] { "Width", "Fixed", "Guarded" }.Select(n => typeof(Sample).GetProperty(n).IsReadOnly()));
        }

        [Fact]
        public void S138_TypeFactsForEditorsAndLists()
        {
            Assert.Equal(typeof(int), typeof(List<int>).GetICollectionGenericType());
            Assert.Null(typeof(string).GetICollectionGenericType());
            Assert.Equal(typeof(int), PropertyGridUtilities.GetListTypeFromPropertyType(typeof(List<int>)));
            Assert.Equal("<String,Int32>", PropertyGridUtilities.GetGenericTypeArgumentsAsString(typeof(Dictionary<string, int>)));
            Assert.True(typeof(int?).IsNullableType());
            Assert.False(typeof(string).HasPublicParameterlessConstructor());
            Assert.True(typeof(Sample).HasPublicParameterlessConstructor());
            Assert.True(PropertyGridUtilities.GetIsAttachedPropertyName("Grid.Row"));
            Assert.True(PropertyGridUtilities.DoublesAreClose(0.1 + 0.2, 0.3));
        }

        [Fact]
        public void X07_ListItemsAreEditableCustomProperties()
        {
            var owner = new ListGenericViewModel("First");
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(owner);
            string changed = null;
            owner.Properties[0].PropertyChanged += (s, e) => changed = e.PropertyName;

            Assert.Equal(new[] { "First Name", "Last Name" }, properties.Cast<PropertyDescriptor>().Select(p => p.DisplayName));
            Assert.All(properties.Cast<PropertyDescriptor>(), p => Assert.Equal("Personal Data", p.Category));
            Assert.Equal("First", properties[0].GetValue(owner));
            Assert.Equal(typeof(string), properties[1].PropertyType);
            Assert.False(properties[0].IsReadOnly);

            properties[0].SetValue(owner, "Jane");

            Assert.Equal("Jane", owner.Properties[0].Value);
            Assert.Equal("Value", changed);
        }
    }
}
