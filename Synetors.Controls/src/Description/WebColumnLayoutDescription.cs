/*
 * Describes a column layout as a column group with no added properties. Only the Type key, which
 * matches its metadata registration key, differs.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnLayoutDescription : WebColumnGroupDescription
	{
		public override string Type
		{
			get { return "WebColumnLayout"; }
		}
		[DontObfuscate]
		private static bool __canMarshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ColumnLayout";
	}
}
