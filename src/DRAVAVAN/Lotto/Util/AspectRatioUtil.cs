using UnityEngine;

namespace DRAVAVAN.Lotto.Util
{
	/// <summary>
	/// Fits screens laid out for a 16:9 display to the current screen's shape. Narrower screens,
	/// down to 4:3, shrink the visuals so the full width still shows, and leave more room in
	/// height.
	/// </summary>
	public static class AspectRatioUtil
	{
		private const float DESIGN_ASPECT_RATIO = 16f / 9f;
		private const float NARROWEST_ASPECT_RATIO = 4f / 3f;

		/// <summary>
		/// The long side over the short side, so portrait and landscape count alike.
		/// </summary>
		private static float GetAspectRatio()
		{
			float longSide = Mathf.Max(Screen.width, Screen.height);
			float shortSide = Mathf.Min(Screen.width, Screen.height);
			return shortSide > 0f ? longSide / shortSide : DESIGN_ASPECT_RATIO;
		}

		/// <summary>
		/// 1 on a 16:9 or wider screen, 0.75 on a 4:3 one, and no smaller.
		/// </summary>
		public static float GetScale()
		{
			return Mathf.Clamp(GetAspectRatio() / DESIGN_ASPECT_RATIO, NARROWEST_ASPECT_RATIO / DESIGN_ASPECT_RATIO, 1f);
		}

		/// <summary>
		/// GetScale on X and Y; Z stays 1 so depths are kept.
		/// </summary>
		public static Vector3 GetFullScale()
		{
			float scale = GetScale();
			return new Vector3(scale, scale, 1f);
		}

		/// <summary>
		/// The minimum height on a 16:9 screen, rising to the maximum on a 4:3 one.
		/// </summary>
		public static float GetScaledScreenHeight(float _maxHeight, float _minHeight)
		{
			float t = Mathf.InverseLerp(DESIGN_ASPECT_RATIO, NARROWEST_ASPECT_RATIO, GetAspectRatio());
			return Mathf.Lerp(_minHeight, _maxHeight, t);
		}
	}
}
