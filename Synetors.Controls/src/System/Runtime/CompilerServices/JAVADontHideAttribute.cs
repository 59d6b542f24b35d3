namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Valid on any target, like DontHide (classes and enums carry it).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class JAVADontHideAttribute : System.Attribute
	{
		public JAVADontHideAttribute() : base()
		{
		}
	}
}
