/*
 * Has the same shape as the dimensions change description: a pivot dimension array plus a
 * collection type string. Each setter stores the value and then passes the property's name to
 * MarkDirty for its metadata key.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	partial class WebDimensionsChangeDetailDescription
	{	
		public WebDimensionsChangeDetailDescription()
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
