/*
 * Marker attribute with no data, usable once on any target, hidden from editor member lists.
 */
namespace System.Runtime.CompilerServices
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class DontObfuscateAttribute : System.Attribute
	{
		public DontObfuscateAttribute() : base()
		{
		}
	}
}
