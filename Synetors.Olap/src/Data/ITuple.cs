namespace Synetors.Olap.Data
{
	/// <summary>
	/// Represents candidate for tuple set
	/// </summary>
	public interface ITuple
	{
		/// <summary>
		/// Gets members which described new tuple target
		/// </summary>
		OlapElementCollection<IMember> Members { get; }
		
		/// <summary>
		/// If true then it is total node and represents it.
		/// </summary>
		bool IsTotal { get; set; }
		
	}
}
