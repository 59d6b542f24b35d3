/*
 * Description holding a single ItemsRef string. Its Type comes from the static alias field, and
 * the ItemsRef setter marks ItemsRef dirty on every assignment.
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class OthersCategoryContextDescription : Description
	{
		private string _itemsRef;
		
		[DontObfuscate]
		private static bool __marshalByValue = true;
		
		[DontObfuscate]
		private static string __marshalByValueAlias = "OthersCategoryContext";
		public virtual string Type { get { return __marshalByValueAlias; } }
		
		[ClientName("itemsRef")]
		public string ItemsRef { 
			get
			{
				return _itemsRef;
			}
			set
			{
				_itemsRef = value;
				MarkDirty("ItemsRef");
			}
		}
	}
}
