/*
 * Checks how a dynamic data item exposes a schema-described row to data binding. Each item reads
 * its property list and typed descriptors from a shared context built over the schema, raises
 * PropertyChanged as values change, and stays a placeholder until it gets a full set of values.
 * The Context helper builds the same four-column schema for every test and can narrow the exposed
 * properties to a chosen subset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Synetors.Controls.DataSource;
using Synetors.Windows.DataPresenter.DataSources;
using Xunit;

namespace Synetors.Misc.Tests
{
    public class DataPresenterTests
    {
        /// <summary>
        /// Passing no names gives the context a null desired list, and every schema property is
        /// exposed; passing names keeps only those.
        /// </summary>
        private static DynamicDataItemContext Context(params string[] desired)
        {
            var schema = new DefaultDataSourceSchema(
                new[] { "Name", "Price", "Sold", "Count" },
                new[] { DataSourceSchemaPropertyType.StringValue, DataSourceSchemaPropertyType.DoubleValue, DataSourceSchemaPropertyType.DateTimeOffsetValue, DataSourceSchemaPropertyType.IntValue },
                null, null, null);
            return new DynamicDataItemContext(schema, desired.Length == 0 ? null : desired);
        }

        [Fact]
        public void S49_DynamicRowDescribesItsSchemaAndTracksChanges()
        {
            var sold = new DateTimeOffset(2024, 3, 1, 10, 30, 0, TimeSpan.FromHours(2));
            var item = new DynamicDataItem(Context(), new Dictionary<string, object> { { "Name", "Tea" }, { "Price", 2.5 }, { "Sold", sold }, { "Count", 3 }, { "Extra", 1 } });
            var changed = new List<string>();
            item.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);

            // Sold is declared as a DateTimeOffset value, yet its descriptor reports DateTime and
            // the next assert reads back sold.DateTime, so the offset is dropped; the extra
            // "Extra" key, not in the schema, gets no descriptor.
            Assert.Equal(new[] { typeof(string), typeof(double), typeof(DateTime), typeof(int) }, properties.Cast<PropertyDescriptor>().Select(p => p.PropertyType));
            Assert.Equal(2.5, properties["Price"].GetValue(item));
            Assert.Equal(sold.DateTime, properties["Sold"].GetValue(item));

            // Count goes from 3 to 4, so the set reports a change; the full update then reports a
            // change too, because Price moves to 3.0 and Count returns to 3.
            Assert.True(item.SetPropertyValue("Count", 4));
            Assert.True(item.UpdatePropertyValues(new Dictionary<string, object> { { "Name", "Tea" }, { "Price", 3.0 }, { "Sold", sold }, { "Count", 3 } }));
            // A dictionary holding only Name is refused with false, and the previous values stay,
            // as the next two asserts show.
            Assert.False(item.UpdatePropertyValues(new Dictionary<string, object> { { "Name", "Tea" } }));

            Assert.Equal(3.0, properties["Price"].GetValue(item));
            Assert.Equal(3, properties["Count"].GetValue(item));
            // Name and Sold are filtered out, so the list shows just the set (Count) followed by
            // the update (Price, then Count).
            Assert.Equal(new[] { "Count", "Price", "Count" }, changed.Where(n => n != "Name" && n != "Sold"));
            Assert.Throws<InvalidOperationException>(() => properties["Name"].SetValue(item, "Coffee"));
        }

        [Fact]
        public void S49_PlaceholderWaitsForItsDataAndKeepsOnlyDesiredProperties()
        {
            // The names are asked for as Count, Name, but the item lists them as Name, Count, the
            // order of the schema.
            var context = Context("Count", "Name");
            var item = new DynamicDataItem(context, null);
            var changed = new List<string>();
            item.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.False(item.IsDataAvailable);
            Assert.Null(TypeDescriptor.GetProperties(item)["Name"].GetValue(item));
            // A placeholder refuses single-value sets until its original values are in.
            Assert.False(item.SetPropertyValue("Name", "x"));
            Assert.True(item.InitializeOriginalPropertyValues(new Dictionary<string, object> { { "Name", "Tea" }, { "Count", 7 } }));
            // A second initialization is refused and leaves Count at 7.
            Assert.False(item.InitializeOriginalPropertyValues(new Dictionary<string, object> { { "Name", "Tea" }, { "Count", 8 } }));

            Assert.Equal(new[] { "Name", "Count" }, TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.Equal(7, TypeDescriptor.GetProperties(item)["Count"].GetValue(item));
            // Filling a placeholder raises one notification with an empty property name rather
            // than one per property.
            Assert.Equal(new[] { "" }, changed);
            // Price is in the schema but not desired, so the context gives it no position.
            Assert.Equal(-1, context.GetPropertyDescriptorOrdinalPositionFromPropertyName("Price"));
        }

        [Fact]
        public void S49_RowMissingASchemaPropertyLeavesAPlaceholder()
        {
            var partial = new Dictionary<string, object> { { "Name", "Tea" } };
            var placeholder = new DynamicDataItem(Context("Count", "Name"), null);

            // Count is missing from the dictionary, so even an item constructed with data counts
            // as not yet available.
            Assert.False(new DynamicDataItem(Context("Count", "Name"), partial).IsDataAvailable);
            Assert.False(placeholder.InitializeOriginalPropertyValues(partial));
            Assert.False(placeholder.IsDataAvailable);
        }
    }
}
