namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Valid on any target (types, delegates and members); not repeatable.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class DontHideAttribute : System.Attribute
	{
		public DontHideAttribute() : base()
		{
		}
	}
}
