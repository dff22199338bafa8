/*
 * Provides ClearConsole, whose body is empty, so calling it has no effect.
 */
using UnityEngine;

namespace Altetia.Util
{
	public static class EditorConsoleUtil
	{
		public static void ClearConsole()
		{
		}
	}
}
