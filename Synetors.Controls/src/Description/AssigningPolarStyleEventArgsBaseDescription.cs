/*
 * Abstract description base for the polar style event args; Type returns
 * "AssigningPolarStyleEventArgsBase" unless a subclass overrides it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
/// <exclude />
[DontHide()]
[DontObfuscate()]
public abstract class AssigningPolarStyleEventArgsBaseDescription: AssigningSeriesStyleEventArgsBaseDescription
{
	/// <exclude />
	public override string Type
	{
		get
		{
			return "AssigningPolarStyleEventArgsBase";
		}
	}
}
}
