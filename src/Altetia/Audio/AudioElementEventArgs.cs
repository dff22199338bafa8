using System;

namespace Altetia.Audio
{
	/// <summary>
	/// Names the element an audio event is about.
	/// </summary>
	public class AudioElementEventArgs : EventArgs
	{
		public AudioElementEventArgs(AudioElement _element)
		{
			Element = _element;
		}

		public AudioElement Element
		{
			get;
			private set;
		}
	}
}
