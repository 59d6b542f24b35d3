using System.Security.Permissions;
using Synetors.Olap.Data;

namespace Synetors.Olap.Data.Xmla
{
	#region IDatabase interface

	/// <summary>
	/// Defines a <see cref="IOlapElement"/> that has a <see cref="Description"/> property.
	/// </summary>
	public interface IDatabase : IOlapElement
	{
		/// <summary>
		/// Gets the description for this instance.
		/// </summary>
		string Description { get; }
	}

	#endregion //IDatabase interface
}
