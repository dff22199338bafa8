using DG.Tweening;
using Altetia.AssetManagement;
using Altetia.Audio;
using Altetia.Command;
using Altetia.Core;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Common.AdNetworks;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Rescue video error controller.
  /// </summary>
  public class RescueVideoErrorController : BaseLottoTK2DController
  {
    /// <summary>
    /// Chips per second for small amounts; bigger amounts speed up so the count-up never runs past
    /// MAX_ROLLUP_LENGTH seconds.
    /// </summary>
    private const int    ROLLUP_SPEED = 300;
    private const float  MAX_ROLLUP_LENGTH = 2.0f;

    private int                         m_nTargetTotal;
    private int                         m_nCurrentTotal;
    private int                         m_nRollupSpeedTotal;
    private int                         m_nVideoOffer;

    private bool                        m_bWatchedVideo;
    private bool                        m_bVideoFailed;

    private RescueVideoErrorContent     m_Content;
    private AudioElement                m_sfxChipsLoop;
    private UpdateHandle                m_UpdateHandle;

    /// <summary>
    /// Initializes a new instance of the <see cref="RescueVideoErrorController"/> class.
    /// </summary>
    /// <param name="_data">Data.</param>
    public RescueVideoErrorController( int _data )
      : base( "TK2D ERROR", "RescueVideoError_KProc.prefab",
              new string[] { "LibraryCommonAssets", "LibraryStoreModalAssets" } )
    {
      // The field is always null inside the constructor, so this check always passes and one
      // handle is made per instance.
      if( m_UpdateHandle == null )
      {
        m_UpdateHandle = UpdateHandle.Create( "Rescue Video Error" );
      }

      // The offered bonus; it becomes the target the amount label counts up to once the modal has
      // played in.
      m_nVideoOffer = _data;
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="RescueVideoErrorController"/> watched video.
    /// </summary>
    /// <value><c>true</c> if watched video; otherwise, <c>false</c>.</value>
    public bool WatchedVideo
    { get { return( m_bWatchedVideo ); } }

    /// <summary>
    /// Gets the video offer.
    /// </summary>
    /// <value>The video offer.</value>
    public int VideoOffer
    { get { return( m_nVideoOffer ); } }

    /// <summary>
    /// Gets a value indicating whether this <see cref="RescueVideoErrorController"/> video failed.
    /// </summary>
    /// <value><c>true</c> if video failed; otherwise, <c>false</c>.</value>
    public bool VideoFailed
    { get { return( m_bVideoFailed ); } }

    /// <summary>
    /// Preloads the content hook.
    /// </summary>
    /// <param name="_preloadContentCommand">Preload content command.</param>
    /// <param name="_libraryHandle">Library handle.</param>
    protected override void PreloadContentHook( SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle )
    {
      // Create loader.
      _preloadContentCommand.InsertCommand( 0, new ShowLoaderCommand( "LOADING", ReturnContentLoadProgress ) );
    }

    /// <summary>
    /// Inits after prefab load complete.
    /// </summary>
    public override void InitAfterPrefabLoadComplete()
    {
      // Base setup runs first so GetContent has a loaded prefab to read from.
      base.InitAfterPrefabLoadComplete();

      // Grab content from prefab.
      m_Content = GetContent<RescueVideoErrorContent>();

      m_Content.HeaderLbl.text = AppContent.Instance.LocaleManager.GetCopy( "CP_RescueVideoHeader" ).ToUpper();
      m_Content.BodyLbl.text = AppContent.Instance.LocaleManager.GetCopy( "CP_RescueVideoBody" );
      m_Content.YesBtnLbl.text = AppContent.Instance.LocaleManager.GetCopy( "CP_RescueVideoYesBtn" );
      m_Content.NoBtnLbl.text = AppContent.Instance.LocaleManager.GetCopy( "CP_RescueVideoNoBtn" );

      // The count starts at zero and climbs to the offer, so the label shows "0" until the roll-up
      // begins.
      m_nCurrentTotal = 0;
      m_nTargetTotal = m_nVideoOffer;

      m_Content.AmountLbl.text = m_nCurrentTotal.ToString( "N0" );

      m_bWatchedVideo = false;
    }

    /// <summary>
    /// Plays the in hook.
    /// </summary>
    protected override void PlayIn()
    {
      // Hide Loader
      AppContent.Instance.GenericLoader.HideLoader();

      // Setup and play animation.
      // Start off screen;
      Vector3 position = m_Content.ModalTransform.position;
      // Keep the resting position, then move the modal up one screen height so it can ease back
      // down into place.
      Vector3 final = position;
      position.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
      m_Content.ModalTransform.position = position;

      // Kill any running tween on the same target first, so a repeated play-in does not fight an
      // older move.
      DOTween.Kill( m_Content.ModalTransform );
      m_Content.ModalTransform.DOMove( final, 0.5f ).SetEase( Ease.OutBack ).SetDelay( 0.5f ).OnComplete( PlayInComplete );

      // Bring up blocker
      m_Content.BlockerSprite.color = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
      DOTween.Kill( m_Content.BlockerSprite );
      // The blocker fades in on the same 0.5s delay and duration as the modal, so both arrive
      // together.
      m_Content.BlockerSprite.DOFade( 0.85f, 0.5f ).SetEase( Ease.OutQuad ).SetDelay( 0.5f );
    }

    /// <summary>
    /// Inits the after play in complete hook.
    /// </summary>
    protected override void InitAfterPlayInComplete()
    {
      base.InitAfterPlayInComplete();
      // Buttons are wired only after the play-in finishes, so presses during the slide do nothing.
      AddListeners();

      UpdateTotal();
    }

    /// <summary>
    /// Updates the total.
    /// </summary>
    private void UpdateTotal()
    {
      float delta = (float)m_nTargetTotal - (float)m_nCurrentTotal;
      // Speed is picked so the roll-up takes at most 2 seconds: a 300 offer takes 1s at 300/s,
      // while 3000 would take 10s at 300/s, so it runs at ceil(3000/2)=1500/s instead.
      m_nRollupSpeedTotal = ( delta / ROLLUP_SPEED ) > MAX_ROLLUP_LENGTH ? Mathf.CeilToInt( delta / MAX_ROLLUP_LENGTH ) : ROLLUP_SPEED;

      // Remove before adding so repeat calls never leave the handler subscribed twice.
      m_UpdateHandle.OnUpdate -= HandleOnUpdateTotal;
      m_UpdateHandle.OnUpdate += HandleOnUpdateTotal;
    }

    /// <summary>
    /// Handles the on update total.
    /// </summary>
    /// <param name="_sender">Sender.</param>
    /// <param name="_args">Arguments.</param>
    private void HandleOnUpdateTotal( object _sender, System.EventArgs _args )
    {
      // Play chip sfx.
      if( m_sfxChipsLoop == null )
      {
        // Starts the looping chip sound on the first tick; the null check keeps it to a single
        // instance.
        m_sfxChipsLoop = AppContent.Instance.AudioManager.Play( "LBBUY1.wav", -1, int.MaxValue, 0.0f );
      }

      // The step is cut to a whole number each frame, so a very small speed times deltaTime can
      // add 0 on some frames.
      m_nCurrentTotal += (int)( m_nRollupSpeedTotal * Time.deltaTime );
      if( m_nCurrentTotal >= m_nTargetTotal )
      {
        // Clamp so the last frame's overshoot never shows on the label.
        m_nCurrentTotal = m_nTargetTotal;
        m_UpdateHandle.OnUpdate -= HandleOnUpdateTotal;

        if( m_sfxChipsLoop != null )
        {
          // Turn off chip sfx.
          m_sfxChipsLoop.Stop();
          m_sfxChipsLoop = null;
        }
      }

      m_Content.AmountLbl.text = m_nCurrentTotal.ToString( "N0" );
    }

    /// <summary>
    /// Handles the skip button on pressed.
    /// </summary>
    /// <param name="_sender">Sender.</param>
    /// <param name="_args">Arguments.</param>
    private void HandleSkipBtnOnPressed( object _sender, InteractionEventArgs _args )
    {
      // Track
      AppContent.Instance.TrackingManager.TrackEvent( "dblRescue_NO", null, TrackingConstants.SDK_LOTTO_SET );
      
      // Skipping closes the modal with both WatchedVideo and VideoFailed false, which lets a
      // caller tell it apart from a failed video.
      m_bWatchedVideo = false;
      RemoveListeners();
      ClearSelf();
    }

    /// <summary>
    /// Handles the video button on pressed.
    /// </summary>
    /// <param name="_sender">Sender.</param>
    /// <param name="_args">Arguments.</param>
    private void HandleVideoBtnOnPressed( object _sender, InteractionEventArgs _args )
    {
      // Track
      AppContent.Instance.TrackingManager.TrackEvent( "dblRescue_YES", null, TrackingConstants.SDK_LOTTO_SET );

      // Remove listeners before the ad request so a second press cannot start a second ad.
      RemoveListeners();

      List<IncentivePackVO> listIncentivePacks = AppContent.Instance.AppData.GamePlayBlastMode.IncentivePacks;

      IncentivePackVO data = null;

      for( int i = 0; i < listIncentivePacks.Count; ++i )
      {
        data = listIncentivePacks[ i ];

        // Only the first "group_highlow" pack is used; each child's Type becomes one ad network
        // fallback, in order.
        if( data.Type == "group_highlow" )
        {
          AdNetworkVO network;

          List<AdNetworkVO> listCustomSequence = new List<AdNetworkVO>();

          for( int j = 0; j < data.Children.Count; j++ )
          { 
            IncentivePackVO child = data.Children[ j ];

            network = AdNetworkConstants.CreateFallback( child.Type, "referer_rescue" );

            listCustomSequence.Add( network );
          }

          // Show video.
          AppContent.Instance.AdNetworkManager.ShowAd( listCustomSequence, HandleWatchedVideoOnSuccess, HandleWatchedVideoOnFail );

          // Return so the fallback failure below does not also run once an ad has been asked for.
          return;
        }
      }

      // Reached when the list has no "group_highlow" pack, which ends the flow as a failed video.
      HandleWatchedVideoOnFail( null, null );
    }

    private void HandleWatchedVideoOnSuccess( object sender, System.EventArgs e )
    {
      // Callers read WatchedVideo and VideoFailed after the modal clears to decide whether to pay
      // the offer.
      m_bWatchedVideo = true;
      m_bVideoFailed = false;
      ClearSelf();
    }

    private void HandleWatchedVideoOnFail( object sender, System.EventArgs e )
    {
      AppContent.Instance.HandleAdNetworkGlobalFailure( sender, e );
      m_bWatchedVideo = false;
      m_bVideoFailed = true;
      ClearSelf();
    }

    /// <summary>
    /// Plays the out.
    /// </summary>
    protected override void PlayOut()
    {
      // Setup and play animation.
      // Get current.
      Vector3 position = m_Content.ModalTransform.position;
      // Leaves by sliding down one screen height from wherever the modal is now.
      position.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

      DOTween.Kill( m_Content.ModalTransform );
      m_Content.ModalTransform.DOMove( position, 0.5f ).SetEase( Ease.InBack ).OnComplete( PlayOutComplete );

      // Take down blocker
      DOTween.Kill( m_Content.BlockerSprite );
      m_Content.BlockerSprite.DOFade( 0.0f, 0.5f ).SetEase( Ease.InQuad );
    }

    /// <summary>
    /// Adds the listeners.
    /// </summary>
    private void AddListeners()
    {
      m_Content.SkipBtn.OnPressed += HandleSkipBtnOnPressed;
      m_Content.VideoBtn.OnPressed += HandleVideoBtnOnPressed;
      // Both video buttons share one handler, so they behave the same.
      m_Content.VideoIconBtn.OnPressed += HandleVideoBtnOnPressed;
    }

    /// <summary>
    /// Removes the listeners.
    /// </summary>
    private void RemoveListeners()
    {
      m_Content.SkipBtn.OnPressed -= HandleSkipBtnOnPressed;
      m_Content.VideoBtn.OnPressed -= HandleVideoBtnOnPressed;
      m_Content.VideoIconBtn.OnPressed -= HandleVideoBtnOnPressed;
    }

    /// <summary>
    /// Disposes the self.
    /// </summary>
    protected override void DisposeSelf()
    {
      // Dispose unhooks buttons, tweens, update handle and sound in case the modal goes away
      // before the roll-up or an ad finishes.
      RemoveListeners();

      DOTween.Kill( m_Content.ModalTransform );
      DOTween.Kill( m_Content.BlockerSprite );

      if( m_UpdateHandle != null )
      {
        m_UpdateHandle.Dispose();
        m_UpdateHandle = null;
      }

      if( m_sfxChipsLoop != null )
      {
        m_sfxChipsLoop.Stop();
        m_sfxChipsLoop = null;
      }

      base.DisposeSelf();
    }
  }
}
