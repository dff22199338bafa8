/*
 * Calls Dispose on the argument, or does nothing when it is null.
 */
using System;


namespace Altetia.Util
{
	public static class Janitor
	{
		public static void SafeDispose(IDisposable disposable)
		{
			if (disposable == null) return;
			
			disposable.Dispose();
		}
	}
}
