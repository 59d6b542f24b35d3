/*
 * Names the AnimationIdleEventArgs type: the Type getter returns that fixed string for this
 * description.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
/// <exclude />
[DontHide()]
[DontObfuscate()]
public class AnimationIdleEventArgsDescription: Description
{
	/// <exclude />
	public virtual string Type
	{
		get
		{
			return "AnimationIdleEventArgs";
		}
	}
}
}
