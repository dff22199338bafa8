/*
 * Plays one of four token particle effects rendered off-screen. Init stretches the launcher over
 * its parent and points the particle camera at a screen-sized render texture. That texture is
 * shown through one raw image and, optionally, a tinted flipped copy. Init then picks the system
 * matching TokenType and scales it. PlayParticles and StopParticles drive that system, and
 * DisposeSelf detaches and destroys the texture.
 */
using Altetia.AssetManagement;
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Util;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
	public class ParticleLauncher : KMonoBehaviour
	{
		[Header("Camera")]
		[SerializeField] Camera ParticleCamera;

		[Header("Raw Images")]
		[SerializeField] RawImage ParticleRawImage;
		[SerializeField] RawImage ParticleRawImageFlipped;

		[Header("Particles")]
		[SerializeField]
		ParticleSystem TokenBottomFountain;
		[SerializeField]
		ParticleSystem TokenBottomDoubleFountain,
					   TokenExplosion,
					   TokenShower;

		ParticleLauncherDataVO m_DataVO;
		RenderTexture m_ParticleRenderTexture;
		ParticleSystem m_ActiveParticleSystem;

		public void Init(Transform parent, ParticleLauncherDataVO data)
		{
			transform.SetParent(parent);
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;

			// Anchors 0 to 1 with zero position and sizeDelta make the rect fill its parent
			// exactly.
			RectTransform rt = GetComponent<RectTransform>();
			rt.anchorMax = Vector2.one;
			rt.anchorMin = Vector2.zero;
			rt.anchoredPosition = Vector2.zero;
			rt.sizeDelta = Vector2.zero;

			m_DataVO = data;
			ParticleRawImageFlipped.gameObject.SetActive(m_DataVO.HasFlippedImage);

			// Sized to the current screen with a 24-bit depth buffer; this one texture feeds both
			// raw images, so they show the same frame.
			m_ParticleRenderTexture = new RenderTexture(Screen.width,
														Screen.height,
														24,
														RenderTextureFormat.ARGB32);
			ParticleCamera.targetTexture = m_ParticleRenderTexture;
			ParticleRawImage.texture = m_ParticleRenderTexture;

			if (m_DataVO.HasFlippedImage)
			{
				ParticleRawImageFlipped.texture = m_ParticleRenderTexture;
				ParticleRawImageFlipped.color = m_DataVO.FlippedImageColor;
			}

			ParticleCamera.Render();

			// TokenType must be one of these four values; no other value assigns
			// m_ActiveParticleSystem, which the rest of Init and Play/Stop rely on.
			if (m_DataVO.TokenType == ParticleLauncherDataVO.TokenEffectType.BottomFountain)
			{
				m_ActiveParticleSystem = TokenBottomFountain;
			}
			else if (m_DataVO.TokenType == ParticleLauncherDataVO.TokenEffectType.BottomDoubleFountain)
			{
				m_ActiveParticleSystem = TokenBottomDoubleFountain;
			}
			else if (m_DataVO.TokenType == ParticleLauncherDataVO.TokenEffectType.Explosion)
			{
				m_ActiveParticleSystem = TokenExplosion;
			}
			else if (m_DataVO.TokenType == ParticleLauncherDataVO.TokenEffectType.Shower)
			{
				m_ActiveParticleSystem = TokenShower;
			}

			// With a Parent set, the chosen system moves under it at its origin; otherwise it
			// keeps its place in this prefab.
			if (m_DataVO.Parent != null)
			{
				m_ActiveParticleSystem.transform.SetParent(m_DataVO.Parent);
				m_ActiveParticleSystem.transform.localPosition = Vector3.zero;
			}

			m_ActiveParticleSystem.transform.localScale = AspectRatioUtil.GetFullScale();

			foreach (Transform childParticle in m_ActiveParticleSystem.transform)
			{
				childParticle.localScale = AspectRatioUtil.GetFullScale();
			}
		}

		public void PlayParticles()
		{
			m_ActiveParticleSystem.gameObject.SetActive(true);
			m_ActiveParticleSystem.Play(true);
		}

		public void StopParticles()
		{
			m_ActiveParticleSystem.Stop(true);
		}

		protected override void DisposeSelf()
		{
			m_DataVO = null;
			if (m_ParticleRenderTexture != null)
			{
				// The camera is cleared only if it still targets this texture, so a texture
				// assigned elsewhere is left alone.
				if (ParticleCamera != null && ParticleCamera.targetTexture == m_ParticleRenderTexture)
				{
					ParticleCamera.targetTexture = null;
				}
				m_ParticleRenderTexture.Release();
				Destroy(m_ParticleRenderTexture);
			}
			m_ParticleRenderTexture = null;
			base.DisposeSelf();
		}
	}
}
