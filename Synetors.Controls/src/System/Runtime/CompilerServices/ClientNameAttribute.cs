/*
 * Attribute allowed once on any target; its constructor takes a string.
 */
namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class ClientNameAttribute : System.Attribute
	{
		public ClientNameAttribute(string name) : base()
		{
		}
	}
}
