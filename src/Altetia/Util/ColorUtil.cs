using System;
using System.Globalization;
using UnityEngine;

namespace Altetia.Util
{
	/// <summary>
	/// Colours as hex strings: "RRGGBB" (24 bit) or "RRGGBBAA" (32 bit), optionally prefixed with
	/// "#" or "0x".
	/// </summary>
	public static class ColorUtil
	{
		/// <summary>
		/// The colour is opaque.
		/// </summary>
		public static Color HexToColor24(string _hex)
		{
			string hex = StripPrefix(_hex);
			return new Color(ParseByte(hex, 0), ParseByte(hex, 2), ParseByte(hex, 4), 1f);
		}

		/// <summary>
		/// Six digits give an opaque colour.
		/// </summary>
		public static Color HexToColor32(string _hex)
		{
			string hex = StripPrefix(_hex);
			float alpha = hex.Length >= 8 ? ParseByte(hex, 6) : 1f;
			return new Color(ParseByte(hex, 0), ParseByte(hex, 2), ParseByte(hex, 4), alpha);
		}

		/// <summary>
		/// Writes "RRGGBBAA" in upper case, the form HexToColor32 reads back.
		/// </summary>
		public static string ColorToHex32(Color _color)
		{
			return ToByte(_color.r).ToString("X2") + ToByte(_color.g).ToString("X2") + ToByte(_color.b).ToString("X2") + ToByte(_color.a).ToString("X2");
		}

		private static string StripPrefix(string _hex)
		{
			string hex = _hex.Trim();
			if (hex.StartsWith("#"))
			{
				return hex.Substring(1);
			}
			if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				return hex.Substring(2);
			}
			return hex;
		}

		private static float ParseByte(string _hex, int _index)
		{
			return byte.Parse(_hex.Substring(_index, 2), NumberStyles.HexNumber) / 255f;
		}

		private static byte ToByte(float _channel)
		{
			return (byte)Math.Round(Math.Max(0f, Math.Min(1f, _channel)) * 255f);
		}
	}
}
