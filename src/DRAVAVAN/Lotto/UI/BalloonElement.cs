/*
 * A poppable balloon that caches its sprite and drift components in Initialize. Reveal marks it
 * popped, stops its drift, shrinks and fades the sprite over half a second and passes FreeBlasts
 * to its results display. RevealAfterScratch changes that display to a scratch prize.
 */
using Altetia.TK2D;
using UnityEngine;

using DG.Tweening;
using Altetia.TK2D.Interaction;

namespace DRAVAVAN.Lotto.UI
{
	public class BalloonElement : InteractiveObject
	{
		#region Public UI Fields
		
		[SerializeField] public BalloonPopResultsDisplay Results;
		
		#endregion

		#region Private UI Fields

		tk2dBaseSprite m_Sprite;
		RandomDriftBehaviour m_Drift;
		
		#endregion
		
		#region Public Accessors
		
		public Color BalloonColor
		{
			get { return m_Sprite.color; }
			set { m_Sprite.color = value; }
		}
		
		
		public int FreeBlasts {get;set;}
		public int Index {get; set;}
		public bool HasBeenPopped { get; set; }
		
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Call this before BalloonColor, Reveal or RevealAfterScratch, which all use the
		/// components cached here.
		/// </summary>
		public void Initialize()
		{
			m_Sprite = GetComponent<tk2dBaseSprite>();
			m_Drift = GetComponent<RandomDriftBehaviour>();
			
			Results.Initialize();
		}
		
		public void Reveal(bool gameOver = false)
		{
			HasBeenPopped = true;
			
			m_Drift.Stop();
			
			// Killing running tweens first stops an earlier tween from fighting the pop animation.
			m_Sprite.DOKill();
			m_Sprite.DOScale(Vector3.zero, 0.5f);
			m_Sprite.DOFade(0, 0.5f);
			
			Results.Show(FreeBlasts, gameOver);
		}

		public void RevealAfterScratch(bool _isCash, int _amount)
		{
			Results.ShowAfterScratch(_isCash, _amount);
		}
		
		#endregion
	}
}
