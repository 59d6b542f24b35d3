/*
 * Map imagery description that adds one string property, TilePath. Its setter stores the value and
 * marks "TilePath" dirty, which is the same key the metadata declares.
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class OpenStreetMapImageryDescription : GeographicMapImageryDescription
	{
		private string _tilePath;
		public override string Type { get { return "OpenStreetMapImagery"; } }
		
		[ClientName("tilePath")]
		public string TilePath { 
			get
			{
				return _tilePath;
			}
			set
			{
				_tilePath = value;
				MarkDirty("TilePath");
			}
		}
	}
}
