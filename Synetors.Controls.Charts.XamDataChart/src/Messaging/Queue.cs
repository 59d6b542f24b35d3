using System;
using System.Collections.Generic;

namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// This is an untyped FIFO queue. Whatever is taken out has to be cast back.
	/// </summary>
	internal class Queue : Queue<Object>
	{
	}
}
