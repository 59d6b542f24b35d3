/*
 * Describes a ColumnExchanger holding a single integer TargetIndex. Its Type is reported as
 * "ColumnExchanger".
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ColumnExchangerDescription : Description
    {
		private int _targetIndex;
		public virtual string Type
		{
			get
			{
				return "ColumnExchanger";
			}
		}
		public ColumnExchangerDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'TargetIndex'
		/// </summary>
		[ClientName("targetIndex")]
		public int TargetIndex
		{
			get
			{
				return _targetIndex;
			}
			set
			{
				_targetIndex = value;
				// Any int is accepted and stored as is; the setter does no range check before
				// marking it dirty.
				MarkDirty("TargetIndex");
			}
		}
    }
}
