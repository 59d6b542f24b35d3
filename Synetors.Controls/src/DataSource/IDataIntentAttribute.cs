namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Defines metadata for describing the purpose of a particular piece of data.
	/// </summary>
	public interface IDataIntentAttribute
	{
		/// <summary>
		/// Gets the intent of the data the associated property represents.
		/// </summary>
		string Intent { get; }
	}
}
