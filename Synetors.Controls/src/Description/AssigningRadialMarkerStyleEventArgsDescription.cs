/*
 * Describes AssigningRadialMarkerStyleEventArgs, inheriting from the abstract radial style base
 * and overriding Type with its own name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
/// <exclude />
[DontHide()]
[DontObfuscate()]
public class AssigningRadialMarkerStyleEventArgsDescription: AssigningRadialStyleEventArgsBaseDescription
{
	/// <exclude />
	public override string Type
	{
		get
		{
			return "AssigningRadialMarkerStyleEventArgs";
		}
	}
}
}
