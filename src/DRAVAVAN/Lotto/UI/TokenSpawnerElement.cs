/*
 * Awards tokens with a flight effect. AnimateTokens shows the amount in a floating label and sends
 * one to six tokens from the spawn point to the HUD token icon, adding the amount to the user's
 * tokens when the first one lands. Tokens come from a static queue that every spawner shares. The
 * queue is refilled by cloning ReferenceToken, and each token goes back into it from its own
 * completion event. Initialize must run first, because it records the spawn point and the label
 * position and creates the active-token list.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
	public class TokenSpawnerElement : KMonoBehaviour
	{
		#region Editor Fields

		[SerializeField]
		private Transform rootParent;
		[SerializeField]
		public GameObject ReferenceToken;
		[SerializeField]
		public TextMeshPro AmountLbl;

		#endregion

		#region Private Members

		private Vector3 m_SpawnTargetPoint;
		private int m_Amount;
		private bool m_FirstTokenArrived;
		private Vector3 m_OriginalAmountLblPosition;
		private float m_OriginalAmountZ;
		private List<TokenSpawnElement> m_ActiveTokens;
		private Color m_InitialAmountColor;

		/// <summary>
		/// Static, so every spawner draws from and refills one pool.
		/// </summary>
		private static Queue<TokenSpawnElement> m_Pool = new Queue<TokenSpawnElement>();

		#endregion

		#region Public Methods

		public void Initialize()
		{
			this.m_SpawnTargetPoint = this.ReferenceToken.transform.position;
			this.m_OriginalAmountLblPosition = this.AmountLbl.transform.position;
			this.m_OriginalAmountZ = this.m_OriginalAmountLblPosition.z;
			this.ReferenceToken.SetActive(false);
			this.AmountLbl.gameObject.SetActive(false);
			this.m_ActiveTokens = new List<TokenSpawnElement>();
			this.m_InitialAmountColor = this.AmountLbl.color;
		}

		#endregion

		#region Pool Methods
		
		private TokenSpawnElement GetToken()
		{	
			TokenSpawnElement element;

			// Refills in batches of 20 whenever fewer than 10 remain, so one call of up to six
			// tokens always finds a token to dequeue.
			if(m_Pool.Count < 10)
			{
				int ctr = 0;
				int count = 20;
				for(ctr = 0; ctr < count; ctr++)
				{
					element = ((GameObject)GameObject.Instantiate(this.ReferenceToken, this.m_SpawnTargetPoint, Quaternion.identity)).GetComponent<TokenSpawnElement>();
					element.gameObject.SetActive (true);
					m_Pool.Enqueue(element);
				}
			}
			
			element = m_Pool.Dequeue();
			m_ActiveTokens.Add (element);
			element.transform.position = this.m_SpawnTargetPoint;
			// Clearing the field drops listeners left from the token's previous use, including its
			// old return hook, before the new return hook is added.
			element.OnAnimateCompleted = null;
			TokenSpawnElement token = element;
			element.OnAnimateCompleted += (_s, _e) => ReturnToken(token);
			return element;
		}
		
		private void ReturnToken(TokenSpawnElement _token)
		{
			m_ActiveTokens.Remove (_token);
			m_Pool.Enqueue (_token);
		}

		#endregion

		#region Public Methods

		public void AnimateTokens(int _amount)
		{
			if(AppContent.Instance.IsTutorialPresent)
			{
				// The z offset is applied to the recorded z each time, so repeated calls do not
				// accumulate it.
				this.m_OriginalAmountLblPosition.z = this.m_OriginalAmountZ + -70.0f;
			}
			else
			{	
				this.m_OriginalAmountLblPosition.z = this.m_OriginalAmountZ;
			}
			this.AmountLbl.transform.position = this.m_OriginalAmountLblPosition;
			this.AmountLbl.transform.parent = this.rootParent;
			this.AmountLbl.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

			this.m_Amount = _amount;
			// A zero amount only repositions the label. No tokens fly and the balance is
			// unchanged.
			if(this.m_Amount == 0)
				return;

			this.m_FirstTokenArrived = false;
			this.AmountLbl.text = this.m_Amount.ToString("N0");
			this.AmountLbl.gameObject.SetActive(true);

			// One token per 50, clamped to 1..6. For example, 175 gives 3, 20 gives 1 and 1000
			// gives 6.
			int count = this.m_Amount / 50;
			if(count > 6)
			{
				count = 6;
			}
			else if(count < 1)
			{
				count = 1;
			}

			int ctr;
			TokenSpawnElement newToken;
			Vector3 targetPoint = this.m_SpawnTargetPoint;
			for(ctr = 0; ctr < count; ctr++)
			{
				newToken = GetToken();
				// Each token starts just right of the label, offset by the label's half-width plus
				// its own, with z at 0.1 below the HUD icon's z.
				targetPoint.x = this.m_SpawnTargetPoint.x + (this.AmountLbl.GetComponent<Renderer>().bounds.extents.x + newToken.GetComponent<Renderer>().bounds.extents.x);
				targetPoint.z = AppContent.Instance.HUDTokenIconWorldPosition.z - 0.1f;
				newToken.transform.position = targetPoint;
				// Only the first token, which has no delay, carries the award handler. The other
				// tokens leave 0.1 seconds apart.
				if(ctr == 0)
				{
					newToken.OnAnimateCompleted += HandleOnAnimateCompleted;
				}
				newToken.AnimateTo(AppContent.Instance.HUDTokenIconWorldPosition, ctr * 0.1f);
			}

			// Kills earlier label tweens, so a new award does not fight a float that is still
			// running.
			this.AmountLbl.DOKill(false);
			this.AmountLbl.transform.DOKill(false);

			targetPoint = this.AmountLbl.transform.position;
			targetPoint.y += 0.3f;

			// Fades alpha to 1 over 0.5 seconds while the label rises 0.3 units over 2 seconds.
			// Afterwards the label is reparented to this transform and hidden.
			this.AmountLbl.DOColor(new Color(this.m_InitialAmountColor.r, this.m_InitialAmountColor.g, this.m_InitialAmountColor.b, 1.0f), 0.5f).SetEase(Ease.InQuad);
			this.AmountLbl.transform.DOMove(targetPoint, 2.0f)
				.SetEase(Ease.InOutQuad)
					.OnComplete(OnAmountAnimationComplete);
		}

		#endregion

		#region Helper Methods

		private void OnAmountAnimationComplete()
		{
			this.AmountLbl.transform.parent = this.transform;
			this.AmountLbl.transform.position = this.m_OriginalAmountLblPosition;
			this.AmountLbl.gameObject.SetActive(false);
		}

		#endregion

		#region Event Handlers
		
		private void HandleOnAnimateCompleted (object _sender, System.EventArgs _args)
		{
			// The flag limits the credit to once per AnimateTokens call.
			if(!this.m_FirstTokenArrived)
			{
				this.m_FirstTokenArrived = true;
				AppContent.Instance.UserData.Tokens += this.m_Amount;
			}
		}
		
		#endregion

		#region Dispensable

		protected override void DisposeSelf ()
		{
			this.AmountLbl.DOKill(false);
			this.AmountLbl.transform.DOKill(false);
			this.AmountLbl.transform.SetParent(this.transform, false);

			// Disposes every pooled token and every token still in flight.
			int ctr = 0;
			int count = m_Pool.Count;
			TokenSpawnElement element;
			for(ctr = 0; ctr < count; ctr++)
			{
				element = m_Pool.Dequeue();
				element.Dispose();
			}

			count = this.m_ActiveTokens.Count;
			for(ctr = 0; ctr < count; ctr++)
			{
				element = this.m_ActiveTokens[ctr];
				element.Dispose();
			}
			this.m_ActiveTokens = null;

			base.DisposeSelf();
		}
		
		#endregion
	}
}
