/*
 * Marker attribute without data, allowed once on any target, hidden from editor browsing.
 */
namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WeakAttribute : System.Attribute
	{
		public WeakAttribute() : base()
		{
		}
	}
}
