/*
 * Describes a triangulation data source by a single event reference, ImportCompletedRef, whose
 * setter stores the value and calls MarkDirty with that name.
 */
using System;
using System.ComponentModel;
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
	using global::System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public class TriangulationDataSourceDescription : Description
	{
		private string _importCompleted;

		public virtual string Type
		{
			get { return "TriangulationDataSource"; }
		}

		public TriangulationDataSourceDescription()
		{
		}

		/// <summary>
		/// Backed by _importCompleted. The metadata types this property as an EventRef whose
		/// arguments are AsyncCompletedEventArgs.
		/// </summary>
		[ClientName("importCompletedRef")]
		[NativeProperty()]
		public string ImportCompletedRef
		{
			get
			{
				return _importCompleted;
			}
			set
			{
				_importCompleted = value;
				this.MarkDirty("ImportCompletedRef");
			}
		}

	}

	
}
