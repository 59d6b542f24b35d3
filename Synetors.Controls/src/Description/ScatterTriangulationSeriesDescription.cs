/*
 * Abstract description of a scatter triangulation series that holds all its settings as strings:
 * member paths for X, Y and the three triangle vertices, references to the two axes, the triangle
 * source and a status-changed handler, and legend label and unit names. Each setter stores the
 * value and then calls MarkDirty with the C# property name. That name is also the key in the
 * metadata dictionary, so renaming a property means changing the setter string and the metadata
 * key together.
 */
using System;

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public abstract class ScatterTriangulationSeriesDescription : SeriesDescription
	{
		/// <summary>
		/// Names the type this description stands for; a subclass reports the same name unless it
		/// overrides this.
		/// </summary>
		public 			override string		Type					{ get { return "ScatterTriangulationSeries"; } }
		
#region OverridenDescriptions
#endregion OverridenDescriptions
		#region Constructors 
		/// <summary>
		/// Takes no arguments and sets nothing, so every backing field starts as null.
		/// </summary>
		public ScatterTriangulationSeriesDescription()
		{
		}
#endregion Constructors

		#region NonMetadataPropertyBackers
		/// <summary>
		/// Plain backing fields with no validation, so null and empty strings pass straight
		/// through.
		/// </summary>
		private string				_xMemberPath;
		private	string				_yMemberPath;
		private string				_xAxisRef;
		private string				_yAxisRef;
		private string				_trianglesSourceRef;
		private	string				_triangleVertexMemberPath1;
		private	string				_triangleVertexMemberPath2;
		private	string				_triangleVertexMemberPath3;
		private	string				_xMemberAsLegendLabel;
		private	string				_yMemberAsLegendLabel;
		private	string				_xMemberAsLegendUnit;
		private	string				_yMemberAsLegendUnit;
		/// <summary>
		/// Backs TriangulationStatusChangedRef; the field name drops the Ref suffix but the dirty
		/// key keeps it.
		/// </summary>
		private	string				_triangulationStatusChanged;
#endregion NonMetadataPropertyBackers

		#region Properties
		[ClientName("xMemberPath")]
		public string XMemberPath 
		{
			get {
				return _xMemberPath;
            }
			set { 
				_xMemberPath = value;
				// MarkDirty runs on every assignment, even when the new value equals the old one.
				MarkDirty("XMemberPath");
			}
		}

		[ClientName("yMemberPath")]
		public string YMemberPath 
		{
			get {
				return _yMemberPath;
            }
			set { 
				_yMemberPath = value;
				MarkDirty("YMemberPath");
			}
		}

        /// <summary>
        /// The metadata marks this reference for name binding, as it does YAxisRef;
        /// TrianglesSourceRef has no such entry.
        /// </summary>
        [ClientName("xAxisRef")]
		public string XAxisRef
		{
			get { return _xAxisRef; }
			set { _xAxisRef = value; MarkDirty("XAxisRef"); }
		}

		[ClientName("yAxisRef")]
		public string YAxisRef
		{
			get { return _yAxisRef; }
			set { _yAxisRef = value; MarkDirty("YAxisRef"); }
		}

		[ClientName("trianglesSourceRef")]
		public string TrianglesSourceRef
		{
			get { return _trianglesSourceRef; }
			set { _trianglesSourceRef = value; MarkDirty("TrianglesSourceRef"); }
		}
		

		[ClientName("triangleVertexMemberPath1")]
		public string TriangleVertexMemberPath1 
		{
			get {
				return _triangleVertexMemberPath1;
            }
			set { 
				_triangleVertexMemberPath1 = value;
				MarkDirty("TriangleVertexMemberPath1");
			}
		}

		[ClientName("triangleVertexMemberPath2")]
		public string TriangleVertexMemberPath2 
		{
			get {
				return _triangleVertexMemberPath2;
            }
			set { 
				_triangleVertexMemberPath2 = value;
				MarkDirty("TriangleVertexMemberPath2");
			}
		}

		[ClientName("triangleVertexMemberPath3")]
		public string TriangleVertexMemberPath3 
		{
			get {
				return _triangleVertexMemberPath3;
            }
			set { 
				_triangleVertexMemberPath3 = value;
				MarkDirty("TriangleVertexMemberPath3");
			}
		}

        [ClientName("xMemberAsLegendLabel")]
		public string XMemberAsLegendLabel 
		{
			get {
				return _xMemberAsLegendLabel;
            }
			set { 
				_xMemberAsLegendLabel = value;
				MarkDirty("XMemberAsLegendLabel");
			}
		}

        [ClientName("yMemberAsLegendLabel")]
		public string YMemberAsLegendLabel 
		{
			get {
				return _yMemberAsLegendLabel;
            }
			set { 
				_yMemberAsLegendLabel = value;
				MarkDirty("YMemberAsLegendLabel");
			}
		}

		
		[ClientName("xMemberAsLegendUnit")]
		public string XMemberAsLegendUnit 
		{
			get {
				return _xMemberAsLegendUnit;
            }
			set { 
				_xMemberAsLegendUnit = value;
				MarkDirty("XMemberAsLegendUnit");
			}
		}

		[ClientName("yMemberAsLegendUnit")]
		public string YMemberAsLegendUnit 
		{
			get {
				return _yMemberAsLegendUnit;
            }
			set { 
				_yMemberAsLegendUnit = value;
				MarkDirty("YMemberAsLegendUnit");
			}
		}

		/// <summary>
		/// Only this property carries NativeProperty, and its metadata types it as an event
		/// reference whose arguments are TriangulationStatusEventArgs.
		/// </summary>
		[NativeProperty]
		[ClientName("triangulationStatusChangedRef")]
		public string TriangulationStatusChangedRef 
		{
			get {
				return _triangulationStatusChanged;
            }
			set { 
				_triangulationStatusChanged = value;
				MarkDirty("TriangulationStatusChangedRef");
			}
		}
#endregion Properties
	}
}
