/*
 * Shows how many items of one collection set the user owns, as owned/total, and keeps particles on
 * while any owned item is still unseen. SetCollectionSetID stores the set and refreshes. Refresh
 * subscribes to the bindings of owned unseen items; when one of them reports HasBeenSeen, the
 * handler unhooks every item and schedules a new Refresh on the next frame through the update
 * handle.
 */
using UnityEngine;
using TMPro;

using Altetia.Core;
using Altetia.AssetManagement;
using Altetia.Data;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
  public class CollectionsButton : BaseLottoBlastButton
  {
    #region Editor Properties
    [SerializeField]
    public TextMeshPro ProgressLbl;

    [SerializeField]
    public GameObject Particles;
    #endregion

    #region Locals
    private uint m_RefreshWaitID;
    private string m_CollectionSetID;
    #endregion

    #region Location
    private UpdateHandle m_UpdateHandle;
    #endregion

    #region Initialization
    public override void Awake()
    {
      base.Awake();

      if (m_UpdateHandle == null)
        m_UpdateHandle = UpdateHandle.Create("Collections Button " + name);

      StopParticles();
    }

    /// <summary>
    /// Must run before Refresh, which looks up the set by this ID.
    /// </summary>
    public void SetCollectionSetID(string _id)
    {
      m_CollectionSetID = _id;
      Refresh();
    }

    public void Refresh()
    {
      CollectionSetInstanceVO setInstance = AppContent.Instance.UserData
        .CollectionSetInstanceLookupBySetID[m_CollectionSetID];

      var items = setInstance.Items;
      int i = 0;
      int c = items.Count;
      // Example: 5 items, 3 of them owned and 1 of those unseen, gives "3/5" with the particles
      // on.
      int unseenCount = 0, totalCount = 0, ownCount = 0;
      //Determine how many unseen items we have
      for (; i < c; i++)
      {
        ++totalCount;
        if (items[i].IsOwned)
        {
          ownCount++;
          if (!items[i].HasBeenSeen)
          {
            ++unseenCount;

            Particles.gameObject.SetActive(true);
            items[i].Bindings.OnPropertyChanged += HandleOnPropertyChanged;
          }
        }
      }

      Particles.gameObject.SetActive(unseenCount > 0);

      ProgressLbl.text = ownCount + "/" + totalCount;
    }

    public void StopParticles()
    {
      Particles.gameObject.SetActive(false);
    }
    #endregion

    #region Data Handling
    /// <summary>
    /// Cancelling the pending call before scheduling a new one merges several HasBeenSeen changes
    /// in the same frame into one refresh. Unhooking first keeps the next Refresh from adding
    /// duplicate subscriptions.
    /// </summary>
    private void HandleOnPropertyChanged(object _sender, BindingEventArgs _args)
    {
      // Check For Just Achieved or Newly Unlocked
      if (_args.PropertyName == "HasBeenSeen")
      {
        // Cancel Binding Wait While We Refresh
        CleanBindings();

        // Cancel Current Refresh Wait
        m_UpdateHandle.CancelCall(m_RefreshWaitID);

        // Set New Refresh Wait
        m_RefreshWaitID = m_UpdateHandle.CallLaterFrames(1, Refresh);
      }
    }

    /// <summary>
    /// Unsubscribes every item in the set, not only the hooked ones; in C#, removing a handler that
    /// was never added does nothing.
    /// </summary>
    private void CleanBindings()
    {
      // Refresh State
      CollectionSetInstanceVO setInstance = AppContent.Instance.UserData
       .CollectionSetInstanceLookupBySetID[m_CollectionSetID];

      var items = setInstance.Items;
      int i = 0;
      int c = items.Count;

      // Unhook the item bindings
      for (; i < c; i++)
      {
        items[i].Bindings.OnPropertyChanged -= HandleOnPropertyChanged;
      }
    }
    #endregion

    #region Disposal
    protected override void DisposeSelf()
    {
      if (m_UpdateHandle != null)
      {
        m_UpdateHandle.Dispose();
        m_UpdateHandle = null;
      }

      base.DisposeSelf();
    }
    #endregion
  }
}
