namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// A portable implementation object that has a public platform wrapper.
	/// </summary>
	public interface IWidgetInternalObject
	{
		/// <summary>
		/// The wrapper, created on first use.
		/// </summary>
		object ExternalObject { get; }
	}

	/// <summary>
	/// A public platform wrapper around a portable implementation object.
	/// </summary>
	public interface IWidgetExternalObject
	{
		object InternalObject { get; }
	}
}
