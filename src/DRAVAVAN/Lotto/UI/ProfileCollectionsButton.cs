/*
 * Shows collection progress on a profile button as owned items over total items, plus a badge for
 * owned items not yet seen. Refresh counts these items and subscribes to changes on each unseen
 * one. A HasBeenSeen change unsubscribes from every item and schedules one refresh for the next
 * frame through the UpdateHandle, which then subscribes again.
 */
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Altetia.Data;

namespace DRAVAVAN.Lotto.UI
{
	public class ProfileCollectionsButton : BaseLottoBlastButton
	{
		#region Overriden Methods

		public override void Awake()
		{
			base.Awake ();

			// The handle is created only once and is disposed in DisposeSelf.
			if(m_UpdateHandle == null)
			{
				m_UpdateHandle = UpdateHandle.Create("Profile Collections Button " + name);
			}

			Refresh ();
		}

		#endregion

		#region SelfModel Methods

		private void Refresh()
		{
			List<CollectionSetInstanceVO> collectionSets = AppContent.Instance.UserData.CollectionSets;

			int TotalItemsCount = 0;
			int OwnedItemsCount = 0;
			int NewItemsCount = 0;

			// For example, 3 sets of 10 items with 12 owned, 2 of them unseen, show "12/30" and a
			// badge of 2.
			for(int j = 0, jMax = collectionSets.Count; j < jMax; j++)
			{
				CollectionSetInstanceVO collectionSet = collectionSets[j];
				List<CollectionItemInstanceVO> collectionItems = collectionSet.Items;

				for(int i = 0, iMax = collectionItems.Count; i < iMax; i++)
				{
					TotalItemsCount++;

					if(!collectionItems[i].IsOwned)
						continue;

					OwnedItemsCount++;

					if(collectionItems[i].HasBeenSeen)
						continue;

					NewItemsCount++;
					collectionItems[i].Bindings.OnPropertyChanged += HandleOnPropertyChanged;
				}
			}

			ProgressLbl.text = OwnedItemsCount+"/"+TotalItemsCount;

			NewCollectionsLbl.text = NewItemsCount.ToString();

			if(NewItemsCount == 0)
			{
				NewCollectionsGO.SetActive(false);
			}
			else
			{
				NewCollectionsGO.SetActive(true);
			}
		}

		private void HandleOnPropertyChanged(object _sender, BindingEventArgs _args)
		{
			// Any pending refresh is cancelled and a new one is scheduled for the next frame.
			// Several changes in one frame therefore lead to one Refresh. Unsubscribing first
			// stops Refresh from adding duplicate subscriptions.
			if(_args.PropertyName == "HasBeenSeen")
			{
				CleanBindings();
				m_UpdateHandle.CancelCall(m_RefreshWaitID);
				m_RefreshWaitID = m_UpdateHandle.CallLaterFrames(1, Refresh);
			}
		}

		private void CleanBindings()
		{
			List<CollectionSetInstanceVO> collectionSets = AppContent.Instance.UserData.CollectionSets;
			
			if(collectionSets == null)
				return;
			
			for(int j = 0, jMax = collectionSets.Count; j < jMax; j++)
			{
                CollectionSetInstanceVO collectionSet = collectionSets[j];
				List<CollectionItemInstanceVO> collectionItems = collectionSet.Items;
				
				for(int i = 0, iMax = collectionItems.Count; i < iMax; i++)
				{
					collectionItems[i].Bindings.OnPropertyChanged -= HandleOnPropertyChanged;
				}
			}
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Unsubscribes from the items before disposing the handle, so no late change can schedule
		/// a refresh.
		/// </summary>
		protected override void DisposeSelf()
		{
			CleanBindings();

			if(m_UpdateHandle != null)
			{
				m_UpdateHandle.Dispose();
				m_UpdateHandle = null;
			}
			
			base.DisposeSelf();
		}
		#endregion

		#region Exposed Variables

		[SerializeField] public GameObject NewCollectionsGO;
		[SerializeField] public TextMeshPro NewCollectionsLbl;
		[SerializeField] public TextMeshPro ProgressLbl;

		#endregion
		
		#region Private Variables
		uint m_RefreshWaitID;
		UpdateHandle m_UpdateHandle;
        #endregion
    }
}
