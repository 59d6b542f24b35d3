namespace Synetors.Persistence
{
	/// <summary>
	/// The events a persistence run raises for these settings (PersistenceSettings.Events). Nothing
	/// raises any: the persistence manager that saves and loads is not among the parts.
	/// </summary>
	public class PersistenceEvents
	{
	}
}
