/*
 * Carries one integer, CurrentStatus, for a triangulation status event. The setter stores it and
 * calls MarkDirty("CurrentStatus"), matching the metadata key.
 */
using System;
using System.ComponentModel;
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
	[global::System.Runtime.CompilerServices.DontHideAttribute()]
	public class TriangulationStatusEventArgsDescription : Description
	{
		private int _currentStatus;

		public virtual string Type
		{
			get { return "TriangulationStatusEventArgs"; }
		}

		public TriangulationStatusEventArgsDescription()
		{
		}

		/// <summary>
		/// Any int is stored; the value is not checked against a set of statuses here.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("currentStatus")]
		public int CurrentStatus
		{
			get
			{
				return _currentStatus;
			}
			set
			{
				_currentStatus = value;
				this.MarkDirty("CurrentStatus");
			}
		}

	}

	
}
