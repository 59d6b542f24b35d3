/*
 * Tests two small libraries through their public surface. AnnotationsDataManager reads data
 * annotations on the private Product class into field descriptions. Persistence infos decide
 * whether a property matches by name, path or type; the property used is the private static Width,
 * found through reflection.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Synetors.Data;
using Synetors.Persistence;
using Synetors.Persistence.Primitives;
using Xunit;

namespace Synetors.Calculations.Tests
{
	public class SmallLibraryTests
	{
		/// <summary>
		/// Each attribute drives an assertion below. Order sorts the fields, Display and
		/// DisplayFormat fill the text properties, Editable sets the edit flags, and the last two
		/// properties are expected to produce no field.
		/// </summary>
		private class Product
		{
			[Display( ShortName = "Unit price", GroupName = "Sales", Order = 2 )]
			[DisplayFormat( DataFormatString = "{0:C}", NullDisplayText = "-" )]
			public decimal Price { get; set; }

			[Display( Order = 1 )]
			[Editable( false, AllowInitialValue = true )]
			public string Name { get; set; }

			[Display( AutoGenerateField = false )]
			public int Hidden { get; set; }

			[Timestamp]
			public byte[ ] Version { get; set; }
		}

		[Fact]
		public void S45_DataAnnotationsShapeTheGeneratedFields( )
		{
			var fields = new AnnotationsDataManager<Product>( ).DataFields;

			// Name has Order 1 and Price Order 2, so Name comes first. Hidden, with
			// AutoGenerateField false, and the Timestamp property Version are absent from the
			// list.
			Assert.Equal( new[ ] { "Name", "Price" }, fields.Select( f => f.Name ) );
			Assert.False( fields[ 0 ].AllowEdit );
			Assert.True( fields[ 0 ].AllowEditingForAddNew );
			Assert.Equal( "Unit price", fields[ 1 ].DisplayName );
			Assert.Equal( "Sales", fields[ 1 ].GroupName );
			Assert.Equal( "{0:C}", fields[ 1 ].FormatString );
			Assert.Equal( "-", fields[ 1 ].NullDisplayText );
			Assert.Equal( typeof( AnnotationsDataManager<> ), new AnnotationsDataManagerProvider( ).ResolveDataManagerType( ) );
		}

		/// <summary>
		/// PropertyName matches the bare name whatever the path and rejects a dotted name.
		/// PropertyPath needs the whole path. Contains accepts a substring such as "Lay", which
		/// only the path contains.
		/// </summary>
		[Theory]
		[InlineData( PropertyNamePersistenceOptions.PropertyName, "Width", "Layout.Width", true )]
		[InlineData( PropertyNamePersistenceOptions.PropertyName, "Layout.Width", "Layout.Width", false )]
		[InlineData( PropertyNamePersistenceOptions.PropertyPath, "Layout.Width", "Layout.Width", true )]
		[InlineData( PropertyNamePersistenceOptions.PropertyPath, "Width", "Layout.Width", false )]
		[InlineData( PropertyNamePersistenceOptions.Contains, "Lay", "Layout.Width", true )]
		public void S51_PersistenceInfoMatchesPropertiesByName( PropertyNamePersistenceOptions options, string name, string path, bool expected )
		{
			var byName = new PropertyNamePersistenceInfo { PropertyName = name, Options = options };

			Assert.Equal( expected, byName.DoesPropertyMeetCriteria( WidthProperty, path ) );
		}

		private static double Width { get; set; }

		/// <summary>
		/// Width is private and static, so reflection needs NonPublic | Static to find it.
		/// </summary>
		private static readonly PropertyInfo WidthProperty = typeof( SmallLibraryTests ).GetProperty( "Width", BindingFlags.NonPublic | BindingFlags.Static );

		[Fact]
		public void S51_PersistenceSettingsPickTheFirstMatchingInfo( )
		{
			var settings = new PropertyPersistenceInfoBaseCollection
			{
				new PropertyTypePersistenceInfo { PropertyType = typeof( string ), Identifier = "text" },
				new PropertyTypePersistenceInfo { PropertyType = typeof( double ), Identifier = "number" },
			};

			// The string info does not match a double property, so the second entry in collection
			// order is returned.
			Assert.Equal( "number", settings.GetPropertyPersistenceInfo( WidthProperty, "Width" ).Identifier );
			// A float type info does not match the double Width property.
			Assert.False( new PropertyTypePersistenceInfo { PropertyType = typeof( float ) }.DoesPropertyMeetCriteria( WidthProperty, "Width" ) );
		}
	}
}
