/*
 * Describes a band annotation layer: it inherits the point-layer description, adds one string
 * member path and reports its type name as "DataAnnotationBandLayer".
 */
using System;
using Synetors.Controls.Charts;
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	[DontHideAttribute]
	[DontObfuscateAttribute]
	public class DataAnnotationBandLayerDescription : DataAnnotationPointLayerDescription
	{
		private string _annotationBreadthMemberPath;
		public override string Type
		{
			get
			{
				return "DataAnnotationBandLayer";
			}
		}

		[ClientName("annotationBreadthMemberPath")]
		public string AnnotationBreadthMemberPath
		{
			get
			{
				return this._annotationBreadthMemberPath;
			}
			set
			{
				this._annotationBreadthMemberPath = value;
				// Every set marks the property dirty, even when the value is unchanged, using the
				// same name as its metadata key.
				this.MarkDirty("AnnotationBreadthMemberPath");
			}
		}
	}
}
