/*
 * Raises an event only when it has subscribers, passing either EventArgs.Empty or the given args.
 */
using System;

public static class EventHandlerExtensions
{
	public static void Dispatch(this EventHandler handler, object sender)
	{
		if (handler != null) 
		{
			handler(sender, EventArgs.Empty);
		}
	}
	
	public static void Dispatch<T>(this EventHandler<T> handler, object sender, T args) where T : EventArgs
	{
		if (handler != null) 
		{
			handler(sender, args);
		}
	}
}
