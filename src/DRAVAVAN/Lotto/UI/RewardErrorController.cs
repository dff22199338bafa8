/*
 * Shows a reward modal for chips, tokens or cash described by a RewardErrorDataVO. After the
 * prefab loads, it picks the header and container for the reward type, wires up to three action
 * buttons and sizes their container. It then counts the shown amount up from zero to the reward
 * each frame through an update handle while a looping sound plays, and any action button snaps the
 * count to its target. Chips and tokens are credited at most once, on app pause or when the
 * play-out animation completes, guarded by m_bHasRewarded; cash is only displayed. DisposeSelf
 * releases the sound, update handle, particle launcher and pause subscription.
 */
using Altetia.AssetManagement;
using Altetia.Audio;
using Altetia.Core;
using Altetia.DelayedExecution;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Data;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Reward error controller.
  /// </summary>
  public class RewardErrorController : AbstractErrorController
  {
    /// <summary>
    /// Base count-up speed in units per second; a reward of 300 finishes in about one second at
    /// this rate.
    /// </summary>
    private const int    ROLLUP_SPEED = 300;
    /// <summary>
    /// Longest count-up in seconds; bigger rewards raise the speed so the count still ends in this
    /// time.
    /// </summary>
    private const float  MAX_ROLLUP_LENGTH = 2.0f;

    /// <summary>
    /// Button container widths; the highest-numbered shown button decides which one applies.
    /// </summary>
    private const float  ONE_BUTTON_SIZE = 450.0f;
    private const float  TWO_BUTTON_SIZE = 700.0f;
    private const float  THREE_BUTTON_SIZE = 890.0f;

    private RewardErrorContent    m_Content;
    private AudioElement          m_sfxChipsLoop;
    private UpdateHandle          m_UpdateHandle;

    /// <summary>
    /// Supplies reward type, amount, copy, button flags, callbacks and auto-close flags.
    /// </summary>
    private RewardErrorDataVO     m_DataVO;
    /// <summary>
    /// Created only for token rewards, so every use checks for null.
    /// </summary>
    private ParticleLauncher      m_ParticleLauncher;
    private int                   m_TargetTotal;
    private int                   m_CurrentTotal;
    private int                   m_RollupSpeedTotal;

    /// <summary>
    /// At most one of these is true, since all three compare the same RewardType; if none matches,
    /// no container or amount label is ever set.
    /// </summary>
    private bool                  m_IsChips;
    private bool                  m_IsTokens;
    private bool                  m_IsCash;

    /// <summary>
    /// Set by the first RewardUser call so a pause followed by play-out credits only once.
    /// </summary>
    private bool                  m_bHasRewarded;

    /// <summary>
    /// Initializes a new instance of the <see cref="RewardErrorController"/> class.
    /// </summary>
    /// <param name="_data">Data.</param>
    public RewardErrorController( RewardErrorDataVO _data, string _overrideGroup = null )
      : base( _overrideGroup != null ? _overrideGroup : "UGUI ERROR", "RewardError_KProc.prefab",
              new string[] { "LibraryAudioExternalCommon", "LibraryGenericErrorAssets", "LibraryRewardErrorAssets" } )
    {
      if( m_UpdateHandle == null )
      {
        // Drives the per-frame count-up; disposed in DisposeSelf.
        m_UpdateHandle = UpdateHandle.Create( "Reward Error" );
      }

      m_bHasRewarded = false;

      m_DataVO = _data;
    }

    /// <summary>
    /// Inits after prefab load complete.
    /// </summary>
    public override void InitAfterPrefabLoadComplete()
    {
      base.InitAfterPrefabLoadComplete();

      // Grab content from prefab.
      m_Content = GetContent<RewardErrorContent>();

      // Hands the visuals transform to the base controller.
      ContentVisuals = m_Content.Visuals;

      m_IsChips = ( m_DataVO.RewardType == RewardTypeConstants.REWARD_TYPE_CHIPS );
      m_IsTokens = ( m_DataVO.RewardType == RewardTypeConstants.REWARD_TYPE_TOKENS );
      m_IsCash = ( m_DataVO.RewardType == RewardTypeConstants.REWARD_TYPE_CASH );

      // Both headers start hidden; the branch for the reward type re-enables one.
      m_Content.CongratsHeader.SetActive( false );
      m_Content.NiceJobHeader.SetActive( false );

      m_Content.ChipContainer.SetActive( m_IsChips );
      m_Content.TokenContainer.SetActive( m_IsTokens );
      m_Content.CashContainer.SetActive( m_IsCash );

      m_Content.ActionButtonOne.gameObject.SetActive( m_DataVO.ShouldShowActionBtnOne );
      m_Content.ActionButtonTwo.gameObject.SetActive( m_DataVO.ShouldShowActionBtnTwo );
      m_Content.ActionButtonThree.gameObject.SetActive( m_DataVO.ShouldShowActionBtnThree );

      // Starts from the prefab size so only the width changes.
      Vector2 size = m_Content.ButtonContainer.sizeDelta;

      // Each shown button overwrites the width in turn, so buttons one and three shown gives 890,
      // one and two gives 700, and none keeps the prefab width.
      if( m_DataVO.ShouldShowActionBtnOne )
      {
        m_Content.ActionButtonOne.OnClick += HandleActionButtonOneOnClick;
        m_Content.ActionButtonOneLabel.text = m_DataVO.ActionKeyOne;
        size.x = ONE_BUTTON_SIZE;
      }

      if( m_DataVO.ShouldShowActionBtnTwo )
      {
        m_Content.ActionButtonTwo.OnClick += HandleActionButtonTwoOnClick;
        m_Content.ActionButtonTwoLabel.text = m_DataVO.ActionKeyTwo;
        size.x = TWO_BUTTON_SIZE;
      }

      if( m_DataVO.ShouldShowActionBtnThree )
      {
        m_Content.ActionButtonThree.OnClick += HandleActionButtonThreeOnClick;
        m_Content.ActionButtonThreeLabel.text = m_DataVO.ActionKeyThree;
        size.x = THREE_BUTTON_SIZE;
      }

      m_Content.ButtonContainer.sizeDelta = size;

      if( m_IsChips )
      {
        // Tracks the big win when it is shown; the collected event is tracked later in RewardUser.
        if( m_DataVO.Reward >= AppContent.Instance.AppData.Config.BigHitThreshold )
        {
          // Track
          AppContent.Instance.TrackingManager.TrackEvent( "CatchAll_BigWin_Chips", null, TrackingConstants.SDK_LOTTO_SET );
        }

        m_Content.NiceJobHeader.SetActive( true );
        m_Content.ChipsHeaderLbl.text = m_DataVO.MessageKey;
        m_Content.ChipsMessageLbl.text = m_DataVO.SubMessageLbl;
      }
      else if( m_IsTokens )
      {
        m_ParticleLauncher = AssetManager.Instance.CreateUnmanagedComponent<ParticleLauncher>( "ParticleLauncher_KProc.prefab" );
        m_ParticleLauncher.Init( m_Content.ParticleContainer, ParticleLauncherDataVO.Create().AddRandomTokenEffect() );

        // Particles play only for token rewards at or above the token threshold.
        if( m_DataVO.Reward >= AppContent.Instance.AppData.Config.BigHitThresholdTokens )
        {
          // Track
          AppContent.Instance.TrackingManager.TrackEvent( "CatchAll_BigWin_Tokens", null, TrackingConstants.SDK_LOTTO_SET );

          m_ParticleLauncher.PlayParticles();
        }

        m_Content.NiceJobHeader.SetActive( true );
        m_Content.TokensHeaderLbl.text = m_DataVO.MessageKey;
        m_Content.TokensMessageLbl.text = m_DataVO.SubMessageLbl;
      }
      else if( m_IsCash )
      {
        m_Content.CongratsHeader.SetActive( true );
        m_Content.CashHeaderLbl.text = m_DataVO.MessageKey;

        if ( AppContent.Instance.IWECashImage != null )
        {
          // The sprite spans the whole loaded texture with a centred pivot; without a texture the
          // prefab image stays.
          m_Content.CashImage.sprite = Sprite.Create( AppContent.Instance.IWECashImage, new Rect( 0.0f, 0.0f, AppContent.Instance.IWECashImage.width, AppContent.Instance.IWECashImage.height ), new Vector2( 0.5f, 0.5f ) );
        }
      }

      m_CurrentTotal = 0;
      m_TargetTotal = m_DataVO.Reward;

      // Shows 0 at once so the label is set before the first frame of the count-up.
      CheckSetAmount( m_CurrentTotal );

      // A pause credits the reward at once; m_bHasRewarded keeps the later play-out from crediting
      // again.
      KApplication.OnAppPaused += HandleOnAppPaused;

      // The count-up begins right after loading, not after any play-in step.
      UpdateTotal();
    }

    /// <summary>
    /// Completes the total.
    /// </summary>
    private void CompleteTotal()
    {
      // Ends the count early: stops the frame handler, particles and loop, and shows the full
      // target while m_CurrentTotal stays where it was.
      m_UpdateHandle.OnUpdate -= HandleOnUpdateTotal;

      if( m_ParticleLauncher != null )
      {
        m_ParticleLauncher.StopParticles();
      }

      if( m_sfxChipsLoop != null )
      {
        m_sfxChipsLoop.Stop();
        m_sfxChipsLoop = null;
      }

      CheckSetAmount( m_TargetTotal );
    }

    /// <summary>
    /// Updates the total.
    /// </summary>
    private void UpdateTotal()
    {
      float delta = (float)m_TargetTotal - (float)m_CurrentTotal;
      // Reward 300 gives 1 second at base speed, so 300 per second; 600 gives exactly 2, not above
      // the limit, so still 300 and 2 seconds; 3000 gives 10, so ceil(3000 / 2) = 1500 per second
      // and 2 seconds.
      m_RollupSpeedTotal = ( delta / ROLLUP_SPEED ) > MAX_ROLLUP_LENGTH ? Mathf.CeilToInt( delta / MAX_ROLLUP_LENGTH ) : ROLLUP_SPEED;

      // Removing first keeps repeated calls from subscribing the handler twice.
      m_UpdateHandle.OnUpdate -= HandleOnUpdateTotal;
      m_UpdateHandle.OnUpdate += HandleOnUpdateTotal;
    }

    /// <summary>
    /// Checks the set amount.
    /// </summary>
    private void CheckSetAmount( int amount )
    {
      // Only the label of the active reward type is written.
      if( m_IsChips )
      {
        SetAmountLabel( ref m_Content.ChipsAmountLbl, amount );
      }
      else if( m_IsTokens )
      {
        SetAmountLabel( ref m_Content.TokensAmountLbl, amount );
      }
      else if( m_IsCash )
      {
        SetAmountLabel( ref m_Content.CashAmountLbl, amount );
      }
    }

    /// <summary>
    /// Sets the amount label.
    /// </summary>
    /// <param name="amountLbl">Amount lbl.</param>
    private void SetAmountLabel( ref TMPro.TextMeshProUGUI amountLbl, int amount )
    {
      // "N0" adds group separators per the current culture and no decimals, e.g. 12345 becomes
      // "12,345" in en-US.
      string text = amount.ToString( "N0" );

      if ( m_DataVO.RewardType == RewardTypeConstants.REWARD_TYPE_CASH )
      {
        // Cash amounts get a dollar prefix, e.g. "$12,345".
        text = string.Format( "${0}", text );
      }

      amountLbl.text = text;
    }

    /// <summary>
    /// Credits the full m_TargetTotal, not the displayed count, for chips or tokens; the flag is
    /// set even for cash, so later calls do nothing.
    /// </summary>
    private void RewardUser()
    {
      if( m_IsChips && !m_bHasRewarded )
      {
        AppContent.Instance.UserData.ChangeChips( m_TargetTotal, false );

        if( m_DataVO.Reward >= AppContent.Instance.AppData.Config.BigHitThreshold )
        {
          // Track
          AppContent.Instance.TrackingManager.TrackEvent( "BIG_WIN_COLLECTED_CHIPS", null, TrackingConstants.SDK_LOTTO_SET );
        }
      }
      else if( m_IsTokens && !m_bHasRewarded )
      {
        AppContent.Instance.UserData.Tokens += m_TargetTotal;

        if( m_DataVO.Reward >= AppContent.Instance.AppData.Config.BigHitThresholdTokens )
        {
          // Track
          AppContent.Instance.TrackingManager.TrackEvent( "BIG_WIN_COLLECTED_TOKENS", null, TrackingConstants.SDK_LOTTO_SET );
        }
      }

      m_bHasRewarded = true;
    }

    /// <summary>
    /// Handles the on update total.
    /// </summary>
    /// <param name="_sender">Sender.</param>
    /// <param name="_args">Arguments.</param>
    private void HandleOnUpdateTotal( object _sender, EventArgs _args )
    {
      // Play chip sfx.
      if( m_sfxChipsLoop == null )
      {
        // The loop starts lazily on the first counting frame and stops when the target is reached
        // or the count is completed early.
        m_sfxChipsLoop = AppContent.Instance.AudioManager.Play( "LBBUY1.wav", -1, int.MaxValue, 0.0f );
      }

      // The cast drops each frame's fraction, e.g. 300 per second over a 0.016 s frame adds 4, not
      // 4.8.
      m_CurrentTotal += (int)( m_RollupSpeedTotal * Time.deltaTime );

      if( m_CurrentTotal >= m_TargetTotal )
      {
        // Clamps the overshoot of the last frame so the label never shows more than the reward.
        m_CurrentTotal = m_TargetTotal;
        m_UpdateHandle.OnUpdate -= HandleOnUpdateTotal;

        if( m_ParticleLauncher != null )
        {
          m_ParticleLauncher.StopParticles();
        }

        if( m_sfxChipsLoop != null )
        {
          // Turn off chip sfx.
          m_sfxChipsLoop.Stop();
          m_sfxChipsLoop = null;
        }
      }

      CheckSetAmount( m_CurrentTotal );
    }

    /// <summary>
    /// Handles the on app paused.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event Args.</param>
    private void HandleOnAppPaused( object sender, EventArgs e )
    {
      // Credits as soon as the app pauses, ahead of play-out.
      RewardUser();
    }

    /// <summary>
    /// Handles the action button one on click.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">UGUI Event Args.</param>
    private void HandleActionButtonOneOnClick( object sender, UGUIInteractionEventArgs e )
    {
      AppContent.Instance.AudioManager.Play( "LBBTN2.wav" );

      // The amount snaps to the full reward before the caller's callback runs.
      CompleteTotal();

      if( m_DataVO.ActionCallbackOne != null )
      {
        m_DataVO.ActionCallbackOne();
      }

      // Without auto-close, the modal stays up with its buttons still hooked.
      if( m_DataVO.AutoCloseActionBtnOne )
      {
        ClearSelf();
      }
    }

    /// <summary>
    /// Handles the action button two on click.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">UGUI Event Args.</param>
    private void HandleActionButtonTwoOnClick( object sender, UGUIInteractionEventArgs e )
    {
      AppContent.Instance.AudioManager.Play( "LBBTN2.wav" );

      CompleteTotal();

      if( m_DataVO.ActionCallbackTwo != null )
      {
        m_DataVO.ActionCallbackTwo();
      }

      if( m_DataVO.AutoCloseActionBtnTwo )
      {
        ClearSelf();
      }
    }

    /// <summary>
    /// Handles the action button three on click.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">UGUI Event Args.</param>
    private void HandleActionButtonThreeOnClick( object sender, UGUIInteractionEventArgs e )
    {
      AppContent.Instance.AudioManager.Play( "LBBTN2.wav" );

      CompleteTotal();

      if( m_DataVO.ActionCallbackThree != null )
      {
        m_DataVO.ActionCallbackThree();
      }

      if( m_DataVO.AutoCloseActionBtnThree )
      {
        ClearSelf();
      }
    }

    /// <summary>
    /// Plays the out.
    /// </summary>
    protected override void PlayOut()
    {
      base.PlayOut();

      // Buttons are unhooked as the exit starts, so they cannot fire during the animation.
      RemoveListeners();
    }

    protected override void PlayOutComplete()
    {
      // Crediting waits for the exit animation, unless a pause already credited.
      RewardUser();

      base.PlayOutComplete();
    }

    /// <summary>
    /// Removes the listeners.
    /// </summary>
    private void RemoveListeners()
    {
      // Mirrors the load-time checks, removing only the handlers that were added.
      if( m_DataVO.ShouldShowActionBtnOne )
      {
        m_Content.ActionButtonOne.OnClick -= HandleActionButtonOneOnClick;
      }

      if( m_DataVO.ShouldShowActionBtnTwo )
      {
        m_Content.ActionButtonTwo.OnClick -= HandleActionButtonTwoOnClick;
      }

      if( m_DataVO.ShouldShowActionBtnThree )
      {
        m_Content.ActionButtonThree.OnClick -= HandleActionButtonThreeOnClick;
      }
    }

    /// <summary>
    /// Disposes the self.
    /// </summary>
    protected override void DisposeSelf()
    {
      // Tears down everything the controller created or subscribed to before the base disposal.
      RemoveListeners();

      if ( m_sfxChipsLoop != null )
      {
        m_sfxChipsLoop.Stop();
        m_sfxChipsLoop = null;
      }

      if ( m_UpdateHandle != null )
      {
        m_UpdateHandle.Dispose();
        m_UpdateHandle = null;
      }

      if( m_ParticleLauncher != null )
      {
        m_ParticleLauncher.Dispose();
        m_ParticleLauncher = null;
      }

      // Unsubscribing keeps a later pause from calling RewardUser on a disposed controller.
      KApplication.OnAppPaused -= HandleOnAppPaused;

      // Drops the references so this controller no longer holds the content or data.
      m_Content = null;
      m_DataVO = null;

      base.DisposeSelf();
    }
  }
}
