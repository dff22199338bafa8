/*
 * Shows one theme's collection set: how many items are owned, the award amount and a
 * tap-to-collect redeem flow, with optional arrow paging across the user's themes. The constructor
 * stores the theme's position in the user's theme list. After the prefab loads, UpdateThemeData
 * shows the loader and LoadTheme downloads the theme's collections library to disk, then loads it
 * into memory. Only after that load are the arrows wired and Refresh run. Redeeming calls a REST
 * service, and only when the win modal finishes playing out are the set flags set, chips added and
 * the view redrawn.
 */
namespace DRAVAVAN.Lotto.UI
{
  using UnityEngine;
  using System;
  using System.Collections.Generic;
  using Data;
  using Altetia.AssetManagement;
  using Altetia.Command;
  using Altetia.Net;
  using Altetia.TK2D.Interaction;
  using Altetia.Util;
  using DG.Tweening;
  using DRAVAVAN.Lotto.Net;

  public class CollectionsPromptController : BaseLottoTK2DController
  {
    #region GLOBAL DECLARATIONS
    private PrizeWheelWinModalController m_PrizeWheelWinModal;
    private CollectionsPromptDataVO m_DataVO;
    private ThemeInstanceVO m_ThemeInstanceVO;
    private int m_ThemeIndex;
    private List<string> m_RequiredLibraryNames;
    private LibraryHandle m_LibraryHandle;
    private CollectionsPromptContent m_Content;
    #endregion

    #region INIT
    public CollectionsPromptController(CollectionsPromptDataVO _data) : base("TK2D PROMPT", "CollectionsPrompt_KProc.prefab", new string[]
    {
      "LibraryCollectionsPromptAssets",
    })
    {
      m_DataVO = _data;
      m_RequiredLibraryNames = new List<string>();
      m_ThemeInstanceVO = m_DataVO.ThemeInstance;
      // IndexOf gives -1 if this instance is not in the user's list; UpdateThemeData and
      // ValidateArrows both rely on this index.
      m_ThemeIndex = AppContent.Instance.UserData.ThemeInstances.IndexOf(m_ThemeInstanceVO);
    }

    protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
    {
      // Index 0 puts the loader command ahead of the commands already queued, so the loader
      // appears before the preload work it reports on.
      _preloadContentCommand.InsertCommand(0, new DRAVAVAN.Lotto.Command.ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
    }

    public override void InitAfterPrefabLoadComplete()
    {
      base.InitAfterPrefabLoadComplete();
      m_Content = GetContent<CollectionsPromptContent>();

      // The first theme load runs here, so content fields are assigned before any handler touches
      // them.
      UpdateThemeData();
    }

    private void UpdateThemeData()
    {
      // Paging reaches here with the previous theme's handle still held; it is released before a
      // new one is created.
      if (m_LibraryHandle != null)
      {
        m_LibraryHandle.Dispose();
        m_LibraryHandle = null;
      }
      // Re-read by index because the arrow handlers change m_ThemeIndex before calling this.
      m_ThemeInstanceVO = AppContent.Instance.UserData.ThemeInstances[m_ThemeIndex];
      AppContent.Instance.GenericLoader.ShowLoader("LOADING", LoadTheme, ReturnThemeLoadProgress);
    }

    private void LoadTheme()
    {
      m_RequiredLibraryNames.Clear();
      m_RequiredLibraryNames.Add(m_ThemeInstanceVO.Theme.BundleID + "Collections");
      m_LibraryHandle = LibraryHandle.Create(string.Concat("Collections Prompt ", m_ThemeInstanceVO.Theme.BundleID), m_RequiredLibraryNames);
      // Subscribed before DownloadToDisk starts so the completion event cannot be missed.
      m_LibraryHandle.OnDownloadToDiskComplete += HandleBundleDownloadOnComplete;
      m_LibraryHandle.DownloadToDisk(LibraryDownloadStrategyEnum.IN_PARALLEL);
    }

    private float ReturnThemeLoadProgress()
    {
      if (m_LibraryHandle != null)
      {
        // Download counts for 80% and memory load for 20%; with the download done and memory load
        // at half, 1×0.8 + 0.5×0.2 = 0.9.
        return (m_LibraryHandle.ProgressDownloadToDisk * 0.8f) + (m_LibraryHandle.ProgressLoadIntoMemory * 0.2f);
      }
      return 0f;
    }

    private void HandleBundleDownloadOnComplete(object _sender, EventArgs _args)
    {
      // Unsubscribing first means a repeated download event cannot start a second memory load.
      m_LibraryHandle.OnDownloadToDiskComplete -= HandleBundleDownloadOnComplete;
      m_LibraryHandle.OnLoadIntoMemoryComplete += HandleBundleMemLoadOnComplete;
      m_LibraryHandle.LoadIntoMemory(GlobalAssetLookupMergeRuleEnum.OVERWRITE_EXISTING);
    }

    private void HandleBundleMemLoadOnComplete(object _sender, EventArgs e)
    {
      m_LibraryHandle.OnLoadIntoMemoryComplete -= HandleBundleMemLoadOnComplete;

      // Arrows become usable only once the theme's assets are in memory, which also re-enables
      // them after paging.
      ValidateArrows();
      m_Content.LeftArrowBtn.OnPressed += HandleLeftArrowBtnOnPressed;
      m_Content.RightArrowBtn.OnPressed += HandleRightArrowBtnOnPressed;
      Refresh();

      AppContent.Instance.GenericLoader.HideLoader();
    }
    #endregion
    #region METHODS
    private void Refresh()
    {
      m_Content.ThemeTitleLbl.text = m_ThemeInstanceVO.Theme.Name;
      m_Content.ThemeTitleLbl.color = ColorUtil.HexToColor24(m_ThemeInstanceVO.Theme.CollectionsThemeTitleColor);
      m_Content.ThemeCollectionsBG.color = ColorUtil.HexToColor24(m_ThemeInstanceVO.Theme.CollectionsBGColor);
      var _colSetVO = AppContent.Instance.UserData.CollectionSetInstanceLookupBySetID[m_ThemeInstanceVO.Theme.CollectionSet.ID];
      var _items = _colSetVO.Items;
      int _itemCount = _items.Count;
      int _ownedCount = 0;
      for (int i = 0; i < _itemCount; i++)
      {
        m_Content.ItemElements[i].SetState(_items[i], m_ThemeInstanceVO);
        if (_items[i].IsOwned)
        {
          _ownedCount++;
          // Viewing the prompt marks every owned item as seen.
          if (!_items[i].HasBeenSeen)
          {
            _items[i].HasBeenSeen = true;
          }
        }
      }

      // With 3 of 5 items owned this reads "You have unlocked 3/5 Treasures in this set!".
      m_Content.ChestLbl.text = "You have unlocked\n" + _ownedCount.ToString() + "/" + _itemCount.ToString() + " Treasures in\nthis set!";

      // An empty set gives 0 == 0 and counts as complete.
      if (_ownedCount == _itemCount)
      {
        if (!_colSetVO.HasBeenRedeemed)
        {
          m_Content.CollectGO.SetActive(true);
          m_Content.CollectedGO.SetActive(false);
          m_Content.NotCollectedGO.SetActive(false);

          // The glow starts transparent and fades to full in 1 s, looping back and forth; DOKill
          // stops repeated Refresh calls from stacking tweens.
          m_Content.CollectGlow.color = new Color(1f, 1f, 1f, 0f);
          m_Content.CollectGlow.DOKill();
          m_Content.CollectGlow.DOFade(1f, 1f).SetEase(Ease.InOutQuad).SetLoops(int.MaxValue, LoopType.Yoyo);

          Vector3 _shinePos = m_Content.ShineTransform.localPosition;
          // The shine runs from its current x to the mirrored x, e.g. -3 to 3, over 2.5 s and
          // restarts.
          _shinePos.x *= -1f;
          m_Content.ShineTransform.DOKill();
          m_Content.ShineTransform.DOLocalMove(_shinePos, 2.5f).SetEase(Ease.Linear).SetLoops(int.MaxValue, LoopType.Restart);

          // Removing before adding keeps a single subscription however many times Refresh runs.
          m_Content.TapToCollectBtn.OnPressed -= HandleTapToCollectBtnOnPressed;
          m_Content.TapToCollectBtn.OnPressed += HandleTapToCollectBtnOnPressed;
        }
        else
        {
          m_Content.CollectGO.SetActive(false);
          m_Content.CollectedGO.SetActive(true);
          m_Content.NotCollectedGO.SetActive(false);
        }
      }
      else
      {
        m_Content.CollectGO.SetActive(false);
        m_Content.CollectedGO.SetActive(false);
        m_Content.NotCollectedGO.SetActive(true);
      }

      // "N0" adds group separators and drops decimals, e.g. 25000 becomes "25,000" in an English
      // culture.
      var _text = _colSetVO.CollectionSet.AwardAmount.ToString("N0");
      m_Content.NotCollectedAwardAmountLbl.text = _text;
      m_Content.CollectAwardAmountLbl.text = _text;
    }

    private void HandleTapToCollectBtnOnPressed(object _sender, InteractionEventArgs _args)
    {
      // Unsubscribing at once means a second tap cannot send a second redeem request.
      m_Content.TapToCollectBtn.OnPressed -= HandleTapToCollectBtnOnPressed;
      AppContent.Instance.GenericLoader.ShowLoader("LOADING", delegate ()
      {
        var _redeemCollectionSetService = new RedeemCollectionSetService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_ThemeInstanceVO.Theme);
        _redeemCollectionSetService.Call(HandleRedeemCollectionSetSuccess, HandleRedeemCollectionSetFailure);
      });
    }

    private void HandleRedeemCollectionSetSuccess(object sender, RESTServiceEventArgs e)
    {
      AppContent.Instance.GenericLoader.HideLoader();

      var _modalData = new PrizeWheelWinModalDataVO();

      var _vo = AppContent.Instance.UserData.CollectionSetInstanceLookupBySetID[m_ThemeInstanceVO.Theme.CollectionSet.ID];
      _modalData.Reward = new RewardVO();
      _modalData.Reward.Type = RewardEnum.COINS;
      // The coin reward shown equals the set's award amount.
      _modalData.Reward.Quantity = _vo.CollectionSet.AwardAmount;
      _modalData.TitleMessage = "Collection Complete!";
      _modalData.SubTitleMessage = "You got:";
      _modalData.WasAutoClaimed = false;

      m_PrizeWheelWinModal = AppContent.Instance.ContentManager.Show<PrizeWheelWinModalController>(new PrizeWheelWinModalController(_modalData, "TK2D SPECIAL_PROMPT"));
      // Flags and chips are deferred until the modal has played out.
      m_PrizeWheelWinModal.OnPlayOutComplete += HandlePrizeWheelWinModalPlayOutComplete;
    }

    private void HandleRedeemCollectionSetFailure(object sender, RESTServiceEventArgs e)
    {
      AppContent.Instance.GenericLoader.HideLoader();
      AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR").AddMessage("Unable to sync with server."), e.Service.DebugLog, e.Service.CalledURL, "HandleRedeemCollectionSetFailure");
    }

    private void HandlePrizeWheelWinModalPlayOutComplete(object _sender, EventArgs _args)
    {
      m_PrizeWheelWinModal.OnPlayOutComplete -= HandlePrizeWheelWinModalPlayOutComplete;
      var _vo = AppContent.Instance.UserData.CollectionSetInstanceLookupBySetID[m_ThemeInstanceVO.Theme.CollectionSet.ID];
      _vo.HasBeenCollected = true;
      _vo.HasBeenRedeemed = true;
      AppContent.Instance.PlacementManager.CallPlacement("collection_complete");
      // Chips are credited locally after the server has accepted the redeem.
      AppContent.Instance.UserData.ChangeChips(_vo.CollectionSet.AwardAmount, false);

      // HasBeenRedeemed is now true, so Refresh shows the collected state.
      Refresh();
    }

    private void ValidateArrows()
    {
      if (m_DataVO.ShouldAllowPaging)
      {
        if (m_ThemeIndex == 0)
        {
          m_Content.LeftArrowBtn.gameObject.SetActive(false);
        }
        else
        {
          m_Content.LeftArrowBtn.gameObject.SetActive(true);
        }

        // With 4 themes, index 3 hides the right arrow and index 0 hides the left one.
        if (m_ThemeIndex == AppContent.Instance.UserData.ThemeInstances.Count - 1)
        {
          m_Content.RightArrowBtn.gameObject.SetActive(false);
        }
        else
        {
          m_Content.RightArrowBtn.gameObject.SetActive(true);
        }
      }
      else
      {
        m_Content.LeftArrowBtn.gameObject.SetActive(false);
        m_Content.RightArrowBtn.gameObject.SetActive(false);
      }
    }
    #endregion
    #region EVENTS
    private void HandleLeftArrowBtnOnPressed(object _sender, InteractionEventArgs _args)
    {
      AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
      // Both arrows stay deaf until HandleBundleMemLoadOnComplete rewires them, so paging cannot
      // start a second load mid-load.
      m_Content.LeftArrowBtn.OnPressed -= HandleLeftArrowBtnOnPressed;
      m_Content.RightArrowBtn.OnPressed -= HandleRightArrowBtnOnPressed;
      m_ThemeIndex--;
      // Arrow visibility is updated for the new index before the theme reload begins.
      ValidateArrows();
      UpdateThemeData();
    }

    private void HandleRightArrowBtnOnPressed(object _sender, InteractionEventArgs _args)
    {
      AppContent.Instance.AudioManager.Play("LBWOOSH1.wav");
      m_Content.LeftArrowBtn.OnPressed -= HandleLeftArrowBtnOnPressed;
      m_Content.RightArrowBtn.OnPressed -= HandleRightArrowBtnOnPressed;
      m_ThemeIndex++;
      ValidateArrows();
      UpdateThemeData();
    }
    #endregion

    #region PLAY IN
    protected override void PlayIn()
    {
      AppContent.Instance.GenericLoader.HideLoader();

      // The modal starts one screen height above its resting place and drops in after 0.5 s with
      // an overshoot, then calls PlayInComplete.
      Vector3 _endPos = m_Content.ModalTransform.position;
      Vector3 _startPos = _endPos;
      _startPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
      m_Content.ModalTransform.position = _startPos;
      m_Content.ModalTransform.DOKill();
      m_Content.ModalTransform.DOMove(_endPos, 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(PlayInComplete);

      // In parallel, the blocker fades from transparent black to 85% opacity.
      m_Content.BlockerSprite.color = new Color(0f, 0f, 0f, 0f);
      m_Content.BlockerSprite.DOKill();
      m_Content.BlockerSprite.DOFade(0.85f, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.5f);
    }

    protected override void InitAfterPlayInComplete()
    {
      base.InitAfterPlayInComplete();
      // Close is wired only after play-in finishes, so it cannot be pressed while the modal is
      // sliding in.
      m_Content.CloseBtn.OnPressed += HandleCloseBtnOnPressed;
    }

    private void HandleCloseBtnOnPressed(object _sender, InteractionEventArgs _args)
    {
      AppContent.Instance.AudioManager.Play("LBBTN3.wav");
      RemoveListeners();
      ClearSelf();
    }

    private void RemoveListeners()
    {
      // Removing a handler that was never added does nothing, so this is valid whatever state the
      // prompt is in.
      m_Content.TapToCollectBtn.OnPressed -= HandleTapToCollectBtnOnPressed;
      m_Content.CloseBtn.OnPressed -= HandleCloseBtnOnPressed;
      m_Content.LeftArrowBtn.OnPressed -= HandleLeftArrowBtnOnPressed;
      m_Content.RightArrowBtn.OnPressed -= HandleRightArrowBtnOnPressed;
    }
    #endregion
    #region PLAY OUT
    protected override void PlayOut()
    {
      Vector3 _endPos = m_Content.ModalTransform.position;
      // Slides down one screen height from wherever the modal is now, then calls PlayOutComplete.
      _endPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
      m_Content.ModalTransform.DOKill();
      m_Content.ModalTransform.DOMove(_endPos, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);

      m_Content.BlockerSprite.DOKill();
      m_Content.BlockerSprite.DOFade(0f, 0.5f).SetEase(Ease.InQuad);
    }
    #endregion
    #region DISPOSAL
    protected override void DisposeSelf()
    {
      m_Content.ModalTransform.DOKill();
      m_Content.BlockerSprite.DOKill();
      // The glow and shine loops never end by themselves, so they are killed here.
      m_Content.CollectGlow.DOKill();
      m_Content.ShineTransform.DOKill();
      
      RemoveListeners();
      if (m_LibraryHandle != null)
      {
        // Both load events are detached in case disposal happens while a download or memory load
        // is still pending.
        m_LibraryHandle.OnDownloadToDiskComplete -= HandleBundleDownloadOnComplete;
        m_LibraryHandle.OnLoadIntoMemoryComplete -= HandleBundleMemLoadOnComplete;
        m_LibraryHandle.Dispose();
        m_LibraryHandle = null;
      }
      m_DataVO = null;
      base.DisposeSelf();
    }
    #endregion
  }
}
