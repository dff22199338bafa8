/*
 * Event arguments carrying the InteractiveObject an interaction refers to, set at construction.
 */
using System;

namespace Altetia.TK2D.Interaction
{
	public class InteractionEventArgs : EventArgs
	{
		public InteractiveObject Target;
		
		public InteractionEventArgs(InteractiveObject _target) : base ()
		{
			Target = _target;
		}
	}
}
