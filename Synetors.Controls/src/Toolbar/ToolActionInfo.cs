namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Base of the tool action descriptions a toolbar target offers; each kind reports its
	/// ToolActionType.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public abstract class ToolActionInfo
	{
		internal abstract ToolActionType ToolActionType { get; }
	}

	/// <summary>
	/// A party a toolbar target tells when the availability of its commands changes; targets
	/// keep it between AddCommandAvailabilityListener and RemoveCommandAvailabilityListener.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public interface ICommandAvailabilityListener
	{
	}
}
