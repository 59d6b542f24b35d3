/*
 * Carries an array of pivot dimension descriptions and a dimension collection type string. Each
 * setter stores the value, then passes the property's name to MarkDirty, matching this type's
 * metadata keys.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	partial class WebDimensionsChangeDescription
	{	
		public WebDimensionsChangeDescription()
		{
		}

		WebPivotDimensionDescription[] _dimensions;
		[ClientName("dimensions")]
		public WebPivotDimensionDescription[] Dimensions {
			get {
				return _dimensions;
			}
			set {
				_dimensions = value;
				MarkDirty("Dimensions");
			}
		}

		string _dimensionCollectionType;
		[ClientName("dimensionCollectionType")]
		public string DimensionCollectionType {
			get {
				return _dimensionCollectionType;
			}
			set {
				_dimensionCollectionType = value;
				MarkDirty("DimensionCollectionType");
			}
		}
	}
}
