/*
 * Animates the progress bar fill: Awake empties the caps and filler and sets up a particle trail
 * rendered into a texture. Fill grows the left cap, then tweens the filler toward the share of
 * completed elements, completing elements and sliding the trail along the edge. At the end it
 * closes the right cap when full, teases the next reward, or calls back.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Altetia.AssetManagement;
using Altetia.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
	public class ProgressBarFiller : KMonoBehaviour
	{
		[Header("Images")]
		[SerializeField] Image LeftCap;
		[SerializeField] Image RightCap;
		[SerializeField] Image Filler;

		[Header("Particles")]
		[SerializeField] Camera ParticleCamera;
		[SerializeField] ParticleSystem FillParticles;
		[SerializeField] RawImage FillRenderRawImage;

		RenderTexture m_ParticleRenderTexture;
		ParticleSystem.EmissionModule m_ParticleEmissions;

		Action m_OnComplete;
		Vector2 m_FillerSize;
		float m_TotalPercent;

		public override void Awake()
		{
			LeftCap.fillAmount = 0;
			RightCap.fillAmount = 0;
			Filler.fillAmount = 0;
			m_TotalPercent = 0;

			SetupParticles();
		}

		/// <summary>
		/// elementCount must be above zero and completeElements non-empty, since the update divides
		/// by fillAmount and indexes into the list.
		/// </summary>
		public void Fill(List<AbstractProgressBarElement> completeElements, int elementCount, AbstractProgressBarElement nextElement, Action OnComplete)
		{
			m_OnComplete = OnComplete;

			float filler = 0;
			float fillAmount = (float)completeElements.Count / (float)elementCount;

			// A smaller target than the previous one empties every image, so the bar refills from
			// zero.
			if (fillAmount < m_TotalPercent)
			{
				LeftCap.fillAmount = 0;
				RightCap.fillAmount = 0;
				Filler.fillAmount = 0;
				m_TotalPercent = 0;
			}

			m_TotalPercent = fillAmount;

			// If the filler already shows this amount, the tween takes zero time, and only then is
			// the next reward teased.
			bool hasFilleAmount = Filler.fillAmount != fillAmount;
			int completeElementIndex = 0;
			float x = 0;

			float fillDuration = hasFilleAmount ? 1.5f : 0f;

			LeftCap.DOFillAmount(1f, 0.125f).SetEase(Ease.InQuad).OnComplete(() =>
				{
					DOTween.To((float value) => filler = value, Filler.fillAmount, fillAmount, fillDuration)
						.SetEase(fillAmount >= 1f ? Ease.Linear : Ease.OutQuad)
						.OnUpdate(() =>
						{
							Filler.fillAmount = filler;
							// Maps fill progress onto completed elements: with 3 of 5 complete,
							// fillAmount is 0.6, and at filler 0.3 the index is round(0.5*2)=1, so
							// elements complete in order.
							completeElementIndex = Mathf.RoundToInt((filler / fillAmount) * (completeElements.Count - 1));
							completeElements[completeElementIndex].OnComplete();

							// x runs from minus half the filler width at 0 to plus half at 1, e.g.
							// width 400 at filler 0.25 gives -100.
							x = -(m_FillerSize.x / 2) + (filler * m_FillerSize.x);
							FillRenderRawImage.transform.localPosition = new Vector3(x, 0, 0);

							if (filler != fillAmount && !m_ParticleEmissions.enabled)
							{
								m_ParticleEmissions.enabled = true;
							}
						})
						.OnComplete(() =>
						{
							// fillAmount is exactly 1 only when every element is complete.
							if (fillAmount == 1f)
							{
								m_ParticleEmissions.enabled = false;
								RightCap.DOFillAmount(1f, 0.125f).SetEase(Ease.OutQuad).OnComplete(HandleOnComplete);
							}
							else if (nextElement != null && !nextElement.IsComplete && !hasFilleAmount)
							{
								nextElement.OnShowNextReward(HandleOnComplete);
							}
							else
							{
								HandleOnComplete();
							}
						});
				});
		}

		public void StopParticles()
		{
			m_ParticleEmissions.enabled = false;
		}

		void SetupParticles()
		{
			Rect r = Filler.GetPixelAdjustedRect();
			m_FillerSize = new Vector2(r.width, r.height);

			var shape = FillParticles.shape;
			Vector3 sp = shape.box;
			sp.y = m_FillerSize.y;
			shape.box = sp;
			FillParticles.Play();

			m_ParticleEmissions = FillParticles.emission;
			m_ParticleEmissions.enabled = false;

			// Base size is 200 at asset multiplier 2, else 100. The texture is height*2.5 wide and
			// width*2.5 tall, e.g. base 100 at aspect 0.5 gives 125 by 250.
			float aspect = (float)ParticleCamera.pixelWidth / ParticleCamera.pixelHeight;
			float width = AssetManager.Instance.CurrentAssetMode.AssetMultiplier == 2 ? 200 : 100;
			float height = width * aspect;

			m_ParticleRenderTexture = new RenderTexture((int)(height * 2.5f),
														(int)(width * 2.5f),
														24,
														RenderTextureFormat.ARGB32);
			ParticleCamera.targetTexture = m_ParticleRenderTexture;
			FillRenderRawImage.texture = m_ParticleRenderTexture;
			ParticleCamera.Render();
		}

		protected override void DisposeSelf()
		{
			if (m_ParticleRenderTexture != null)
			{
				if (ParticleCamera != null && ParticleCamera.targetTexture == m_ParticleRenderTexture)
				{
					ParticleCamera.targetTexture = null;
				}
				m_ParticleRenderTexture.Release();
				Destroy(m_ParticleRenderTexture);
				m_ParticleRenderTexture = null;
			}

			base.DisposeSelf();
		}

		void HandleOnComplete()
		{
			if (m_OnComplete != null)
			{
				m_OnComplete();
			}
		}
	}
}
