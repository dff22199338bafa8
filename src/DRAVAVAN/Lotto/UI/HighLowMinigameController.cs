/*
 * Runs a card-guessing double-up round on a win. The stake is removed from the user's chips on
 * load, each colour or suit pick flips a card and asks the server for the result, and the total
 * goes back to the user's chips when the screen plays out. A pick goes from the button handler
 * through SetActiveButton to FlipCard, which locks input with m_IsPlaying, spawns the next card
 * and calls PlayHighLowMinigameService. The success handler then chooses a win, a game over or a
 * one-time rescue video offer. Listeners are removed while a flip or popup is pending and are
 * re-added only when a flip completes with a positive total.
 */
using System.Collections.Generic;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Data;
using UnityEngine;
using Altetia.Util;
using DG.Tweening;
using Altetia.DelayedExecution;
using DRAVAVAN.Lotto.Net;
using Altetia.Command;
using Altetia.Net;
using DRAVAVAN.Lotto.Command;

namespace DRAVAVAN.Lotto.UI
{
    public class HighLowMinigameController : BaseLottoTK2DController
    {
        private const float POPUP_DELAY_TIME = 2f;

        private HighLowMinigameModalDataVO m_DataVO;
        private BaseLottoBlastButton m_ActiveBtn;
        /// <summary>
        /// Flipped cards, with the newest at index 0. The success handler slides every card after
        /// the first into a row, and DisposeSelf kills their tweens.
        /// </summary>
        private List<CardElement> m_ActiveCards;
        /// <summary>
        /// The face-down card waiting at the spawn point for the next pick. SpawnNewCard replaces
        /// it each time a flip starts.
        /// </summary>
        private CardElement m_ActiveCard;
        /// <summary>
        /// The card whose server result is pending. Its flip events update the display and
        /// re-enable input.
        /// </summary>
        private CardElement m_PendingCard;
        private RescueVideoErrorController m_errorRescueVideo;

        /// <summary>
        /// The pick sent to the server. It is true with index 0 or 1 for red or black, and false
        /// with index 0 to 3 for diamond, spade, heart or club, as set in SetActiveButton.
        /// </summary>
        private bool m_IsDouble;
        private int m_Index;
        /// <summary>
        /// Set while a flip is in progress so that repeated presses start no second flip. It is
        /// cleared when the card flip completes.
        /// </summary>
        private bool m_IsPlaying = false;

        /// <summary>
        /// The current stake as last reported by the server. A value of 0 means the round was lost.
        /// </summary>
        private int m_CurrentTotal;
        private int m_InitialTotal;
        /// <summary>
        /// Counts wins reported without a final payout. Once it passes 2, the crowd sound set
        /// plays.
        /// </summary>
        private int m_TimesWon;
        /// <summary>
        /// Set once the rescue video has been accepted. After that, a later loss goes straight to
        /// game over, and PlayOut skips the post_doubleup placement.
        /// </summary>
        private bool m_bUsedRescue;

        private HighLowMinigameContent m_Content;
        private UpdateHandle m_UpdateHandle;

        public HighLowMinigameController(HighLowMinigameModalDataVO _data)
            : base("TK2D MINIGAME", "HighLowMinigame_KProc.prefab", new string[] { "LibraryHighLowMinigameAssets" })
        {
            m_DataVO = _data;

            // Both totals start at the win being gambled. m_InitialTotal stays fixed so that
            // PlayOut can compute the net gain.
            m_InitialTotal = m_CurrentTotal = m_DataVO.WinAmount;
            m_TimesWon = 0;
            m_bUsedRescue = false;

            m_ActiveCards = new List<CardElement>();
            m_UpdateHandle = UpdateHandle.Create("High Low Minigame");
        }

        protected override void PreloadContentHook(SequentialCommand _contentRequiredAssetsCommand, Altetia.AssetManagement.LibraryHandle _libraryHandle)
        {
            // Loads the theme bundle plus its Game and Collections libraries, whose names are
            // built by adding a suffix to the bundle ID.
            _libraryHandle.AddLibraries(m_DataVO.ThemeInstanceData.Theme.BundleID, m_DataVO.ThemeInstanceData.Theme.BundleID + "Game", m_DataVO.ThemeInstanceData.Theme.BundleID + "Collections");

            // Inserted at index 0 so the loader appears before the other required assets load.
            // PlayIn hides it again.
            _contentRequiredAssetsCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<HighLowMinigameContent>();

            // The earn labels show twice and four times the stake; for example, 1,500 gives 3,000
            // and 6,000.
            m_Content.DoubleLbl.SetLabel("Earn: " + (m_CurrentTotal * 2).ToString("N0"));
            m_Content.QuadLbl.SetLabel("Earn: " + (m_CurrentTotal * 4).ToString("N0"));
            m_Content.Ticker.SetLabel("TOTAL: " + m_CurrentTotal.ToString("N0"));

            // The stake leaves the user's chip count for the length of the round. PlayOut adds it
            // back only if the total is still positive, so a loss leaves it removed.
            AppContent.Instance.UserData.ChangeChips(-m_CurrentTotal);

            // The reference card is only a template. It stays hidden and is cloned by
            // SpawnNewCard.
            m_Content.ReferenceCard.Initialize();
            m_Content.ReferenceCard.gameObject.SetActive(false);

            SpawnNewCard();
        }

        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader();

            AppContent.Instance.MusicPlayer.PlayTrack(m_DataVO.ThemeInstanceData.Theme.BonusMusicID);

            AppContent.Instance.HostController.SetHostPosAndDepth(0, m_Content.transform.position.z, 1f, false, true);
            AppContent.Instance.DisclaimerController.SetDepth(m_Content.transform.position);

            base.PlayIn();
        }

        protected override void InitAfterPlayInComplete()
        {
            AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Open", null, TrackingConstants.SDK_LOTTO_SET);

            // Input is enabled only after the play-in animation, so no pick can start before the
            // screen is shown.
            AddListeners();
        }

        void AddListeners()
        {
            m_Content.TakeChipsBtn.OnPressed += HandleTakeChipsBtnOnPressed;

            m_Content.RedBtn.OnPressed += HandleChoiceBtnOnPressed;
            m_Content.BlackBtn.OnPressed += HandleChoiceBtnOnPressed;

            m_Content.HeartBtn.OnPressed += HandleChoiceBtnOnPressed;
            m_Content.SpadeBtn.OnPressed += HandleChoiceBtnOnPressed;

            m_Content.DiamondBtn.OnPressed += HandleChoiceBtnOnPressed;
            m_Content.ClubBtn.OnPressed += HandleChoiceBtnOnPressed;
        }

        void RemoveListeners()
        {
            m_Content.TakeChipsBtn.OnPressed -= HandleTakeChipsBtnOnPressed;

            m_Content.RedBtn.OnPressed -= HandleChoiceBtnOnPressed;
            m_Content.BlackBtn.OnPressed -= HandleChoiceBtnOnPressed;

            m_Content.HeartBtn.OnPressed -= HandleChoiceBtnOnPressed;
            m_Content.SpadeBtn.OnPressed -= HandleChoiceBtnOnPressed;

            m_Content.DiamondBtn.OnPressed -= HandleChoiceBtnOnPressed;
            m_Content.ClubBtn.OnPressed -= HandleChoiceBtnOnPressed;
        }

        /// <summary>
        /// Maps the pressed button to m_IsDouble and m_Index and tracks the pick, then flips a
        /// card. Pressing the same button again skips the mapping and tracking but still flips,
        /// reusing the previous pick.
        /// </summary>
        void SetActiveButton(BaseLottoBlastButton _btn)
        {
            if (m_ActiveBtn != _btn)
            {
                m_ActiveBtn = _btn;
                if (m_ActiveBtn == m_Content.RedBtn)
                {
                    AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Red", null, TrackingConstants.SDK_LOTTO_SET);
                    m_IsDouble = true;
                    m_Index = 0;
                }
                else if (m_ActiveBtn == m_Content.BlackBtn)
                {
                    AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Black", null, TrackingConstants.SDK_LOTTO_SET);
                    m_IsDouble = true;
                    m_Index = 1;
                }
                else if (m_ActiveBtn == m_Content.DiamondBtn)
                {
                    AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Diamond", null, TrackingConstants.SDK_LOTTO_SET);
                    m_IsDouble = false;
                    m_Index = 0;
                }
                else if (m_ActiveBtn == m_Content.SpadeBtn)
                {
                    AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Spade", null, TrackingConstants.SDK_LOTTO_SET);
                    m_IsDouble = false;
                    m_Index = 1;
                }
                else if (m_ActiveBtn == m_Content.HeartBtn)
                {
                    AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Heart", null, TrackingConstants.SDK_LOTTO_SET);
                    m_IsDouble = false;
                    m_Index = 2;
                }
                else if (m_ActiveBtn == m_Content.ClubBtn)
                {
                    AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Club", null, TrackingConstants.SDK_LOTTO_SET);
                    m_IsDouble = false;
                    m_Index = 3;
                }
            }

            FlipCard();
        }

        /// <summary>
        /// Clones the hidden reference card under the same parent and places it 0.5 further along z
        /// than the spawn point. FlipCard moves it back onto the spawn point itself when it is
        /// played.
        /// </summary>
        void SpawnNewCard()
        {
            m_ActiveCard = GameObject.Instantiate(m_Content.ReferenceCard);
            m_ActiveCard.transform.parent = m_Content.ReferenceCard.transform.parent;

            Vector3 pos = m_Content.SpawnPoint.position;
            pos.z += 0.5f;

            m_ActiveCard.transform.position = pos;
            m_ActiveCard.gameObject.SetActive(true);
            m_ActiveCard.Initialize();
        }

        void HandleTakeChipsBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            RemoveListeners();

            // Listeners are removed first so no further pick or press can start while the screen
            // closes.
            ClearSelf();
        }

        void HandleChoiceBtnOnPressed(object _sender, InteractionEventArgs _args)
        {
            AppContent.Instance.AudioManager.Play("LBBTN2.wav", -1, 0, 0, null);

            SetActiveButton(_sender as BaseLottoBlastButton);
        }

        /// <summary>
        /// Returns at once while a flip is running. Otherwise it locks input, flips the waiting
        /// card, records it as the pending card, spawns its replacement and sends the pick with the
        /// current stake to the server.
        /// </summary>
        void FlipCard()
        {
            if (m_IsPlaying) return;
           
            m_IsPlaying = true;

            RemoveListeners();

            m_ActiveCard.transform.position = m_Content.SpawnPoint.position;
            m_ActiveCard.FlipCard(m_Content.ApexCardFlipPoint.position, m_Content.TargetCardFlipPoint.position);
            // The newest card goes to index 0 so the success handler can keep it at the target
            // point and shift the older cards.
            m_ActiveCards.Insert(0, m_ActiveCard);

            m_PendingCard = m_ActiveCard;
            // Each handler detaches itself when it runs, so each card's events are handled once.
            m_PendingCard.OnCardFlipComplete += HandleOnPendingCardFlipComplete;
            m_PendingCard.OnCardFlipShown += HandleOnPendingCardFlipShown;

            SpawnNewCard();

            PlayHighLowMinigameService playHighLowMinigame = new PlayHighLowMinigameService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_IsDouble, m_Index, m_CurrentTotal);
            playHighLowMinigame.Call(HandlePlayHighLowMinigameSuccess, HandlePlayHighLowMinigameFailure);
        }

        /// <summary>
        /// Applies the server result. Payout becomes the new total, and 0 ends the round unless a
        /// rescue video is offered and has not been used yet. A non-zero FinalPayout replaces the
        /// total and refreshes the labels at once; otherwise the win is counted, and the labels
        /// update when the card face shows.
        /// </summary>
        void HandlePlayHighLowMinigameSuccess(object sender, RESTServiceEventArgs e)
        {
            PlayHighLowMinigameService highLowMinigameDates = e.CastService<PlayHighLowMinigameService>();

            if (highLowMinigameDates.FinalPayout == 0)
            {
                // The suit is set on the card only when there is no final payout.
                m_PendingCard.SetSuit(highLowMinigameDates.SuitIndex);
            }

            m_CurrentTotal = highLowMinigameDates.Payout;

            // A loss with no video offer, or a second loss after the rescue was used, ends the
            // game.
            if (m_CurrentTotal == 0 && (highLowMinigameDates.VideoOfferBet == 0 || m_bUsedRescue))
            {
                GameOverFlow();
            }
            else if (!m_bUsedRescue && highLowMinigameDates.VideoOfferBet > 0 && m_CurrentTotal == 0)
            {
                ShowRescueVideoPopup(highLowMinigameDates.VideoOfferBet);
            }
            else
            {
                if (highLowMinigameDates.FinalPayout == 0)
                {
                    m_TimesWon += 1;
                }
                else
                {
                    m_CurrentTotal = highLowMinigameDates.FinalPayout;
                    UpdateNumberDisplay();
                }
                // The first two wins play the chip, match and clap sounds; the third win and later
                // ones play the louder set with the crowd.
                if (m_TimesWon <= 2)
                {
                    AppContent.Instance.AudioManager.PlayUnique("LBCHIP1.wav", -1, 0, 0, null, null);
                    AppContent.Instance.AudioManager.PlayUnique("LBMATCH1.wav", -1, 0, 0, null, null);
                    AppContent.Instance.AudioManager.PlayUnique("LBHILOCLAP.wav", -1, 0, 0, null, null);
                }
                else if (m_TimesWon > 2)
                {
                    AppContent.Instance.AudioManager.PlayUnique("LBCHIP3.wav", -1, 0, 0, null, null);
                    AppContent.Instance.AudioManager.PlayUnique("LBMATCH3.wav", -1, 0, 0, null, null);
                    AppContent.Instance.AudioManager.PlayUnique("LBHILOCROWD.wav", -1, 0, 0, null, null);
                }

                AppContent.Instance.HostController.PlaySequencedAnimations(new string[] { "WhilePulled_2.anim", "WhilePulled_8.anim", "WhilePulled_9.anim" }, false, true);
            }

            int count = m_ActiveCards.Count;

            // Index 0 is the card just flipped and stays at the target point. Each older card i
            // slides right by 1.1 times i and back by 0.1 times i, staggered by 0.1 s per step;
            // for i = 2 that is x + 2.2 and z + 0.2, starting after 0.2 s.
            for (int i = 1; i < count; i++)
            {
                CardElement card = m_ActiveCards[i];

                Vector3 pos = card.transform.position;

                pos.x = m_Content.TargetCardFlipPoint.position.x + (i * 1.1f);
                pos.z = m_Content.TargetCardFlipPoint.position.z + (i * 0.1f);

                // Running tweens are killed first so a card stops moving toward its previous slot
                // when a new result arrives.
                card.transform.DOKill();
                card.transform.DOMove(pos, 0.4f).SetEase(Ease.InOutQuad).SetDelay(i * 0.1f);
            }
            // Disposed only after all of its values have been read.
            highLowMinigameDates.Dispose();
        }

        /// <summary>
        /// Shows the loss: sounds after 1 s, the host reaction at once and the popup after 2 s.
        /// Dismissing the popup goes through the take-chips path, and with the total at 0, PlayOut
        /// adds no chips.
        /// </summary>
        void GameOverFlow()
        {
            m_UpdateHandle.CallLaterSeconds(1f, () =>
            {
                AppContent.Instance.AudioManager.Play("LBHILO3.wav", -1, 0, 0, null);
                AppContent.Instance.AudioManager.Play("LBCROWD4.wav", -1, 0, 0, null);
            });

            AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Result_Fail", null, TrackingConstants.SDK_LOTTO_SET);

            AppContent.Instance.HostController.PlayAnimation("After_Pulled_4.anim", false, true);

            RemoveListeners();

            Dictionary<string, string> vars = new Dictionary<string, string>();

            // cv_name is the first word of the user's full name, or empty when no name is stored.
            // It fills placeholders in the three localized strings.
            vars.Add("cv_name", AppContent.Instance.PendingLocalLoadUserData.FullName != null ? AppContent.Instance.PendingLocalLoadUserData.FullName.Split(' ')[0] : string.Empty);

            GenericErrorDataVO vo = GenericErrorDataVO.Create()
                .AddHeader(StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_HighLowGameOverHeader"), vars))
                .AddMessage(StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_HighLowGameOverBody"), vars))
                .AddButton(StringContextualizer.ParseVars(AppContent.Instance.LocaleManager.GetCopy("CP_HighLowGameOverBtn"), vars), OnGameOverFlowErrorDismissed);
      
         m_UpdateHandle.CallLaterSeconds(2f, () =>
         {
                AppContent.Instance.ShowGenericError(vo);
         });
        }

        /// <summary>
        /// Offers the rescue only if the first incentive pack of type group_highlow exists and is
        /// not hidden. Otherwise the round ends as a normal loss.
        /// </summary>
        void ShowRescueVideoPopup(int videoOfferBet)
        {
            var incentivePacks = AppContent.Instance.AppData.GamePlayBlastMode.IncentivePacks;

            IncentivePackVO incentivePack = null;

            for (int i = 0; i < incentivePacks.Count; ++i)
            {
                incentivePack = incentivePacks[i];

                if (incentivePack.Type == "group_highlow")
                {
                    if (incentivePack.IsHidden)
                    {
                        incentivePack = null;
                    }
                    break;
                }
                // Cleared for each pack that does not match, so the loop ends with null when no
                // pack matches.
                incentivePack = null;
            }

            if (incentivePack != null)
            {
                // Input stays off while the popup waits out its 2 s delay and is shown.
                RemoveListeners();
                m_UpdateHandle.CallLaterSeconds(2f, () =>
                {
                    m_errorRescueVideo = AppContent.Instance.ContentManager.Show(new RescueVideoErrorController(videoOfferBet)) as RescueVideoErrorController;
                    m_errorRescueVideo.OnPlayOutComplete += HandleRescueVideoErrorUIPlayOutComplete;

                });
            }
            else
            {
                GameOverFlow();
            }
        }

        private void OnGameOverFlowErrorDismissed()
        {
            HandleTakeChipsBtnOnPressed(null, null);
        }

        /// <summary>
        /// A watched and successful video replays the pick with the video offer and routes the
        /// result to HandleFinalPayout. A declined or failed video closes the screen with the lost
        /// total of 0.
        /// </summary>
        void HandleRescueVideoErrorUIPlayOutComplete(object _sender, System.EventArgs _args)
        {
            m_errorRescueVideo.OnPlayOutComplete -= HandleRescueVideoErrorUIPlayOutComplete;

            if (m_errorRescueVideo.WatchedVideo && !m_errorRescueVideo.VideoFailed)
            {
                RemoveListeners();
                m_bUsedRescue = true;

                PlayHighLowMinigameService rescueMinigame = new PlayHighLowMinigameService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_IsDouble, m_Index, m_CurrentTotal, m_errorRescueVideo.VideoOffer);
                rescueMinigame.Call(HandleFinalPayout, HandlePlayHighLowMinigameFailure);
            }
            else
            {
                HandleTakeChipsBtnOnPressed(null, null);
            }
            m_errorRescueVideo = null;
        }

        /// <summary>
        /// Takes FinalPayout from the rescue call as the total and closes the screen, so PlayOut
        /// pays it out if it is positive.
        /// </summary>
        private void HandleFinalPayout(object sender, RESTServiceEventArgs e)
        {
            m_Content.TakeChipsBtn.OnPressed += HandleTakeChipsBtnOnPressed;

            m_CurrentTotal = e.CastService<PlayHighLowMinigameService>().FinalPayout;
            UpdateNumberDisplay();

            HandleTakeChipsBtnOnPressed(null, null);
        }

        /// <summary>
        /// Any service failure is fatal, and the pick and stake are added to the report.
        /// </summary>
        void HandlePlayHighLowMinigameFailure(object sender, RESTServiceEventArgs e)
        {
            AppContent.Instance.ShowFatalError(GenericErrorDataVO.Create().AddHeader("ERROR").AddMessage("Unable to sync with server."), e.Service.DebugLog, e.Service.CalledURL, "HandlePlayHighLowMinigameFailure IsDouble: " + m_IsDouble + " Index: " + m_Index + " CurrentTotal: " + m_CurrentTotal);
        }

        /// <summary>
        /// Runs when the flipped card's face becomes visible. With a total of 0, the take-chips
        /// button becomes an exit button.
        /// </summary>
        void HandleOnPendingCardFlipShown(object _sender, System.EventArgs _args)
        {
            if (m_CurrentTotal == 0)
            {
                m_Content.TakeChipsLbl.text = "Exit";
            }
            m_PendingCard.OnCardFlipShown -= HandleOnPendingCardFlipShown;

            UpdateNumberDisplay();
        }

        void UpdateNumberDisplay()
        {
            m_Content.Ticker.SetLabel("TOTAL: " + m_CurrentTotal.ToString("N0"));
            m_Content.DoubleLbl.SetLabel("Earn: " + (m_CurrentTotal * 2).ToString("N0"));
            m_Content.QuadLbl.SetLabel("Earn: " + (m_CurrentTotal * 4).ToString("N0"));
        }

        /// <summary>
        /// Re-enables picks only while something is still at stake. After a loss, input stays off
        /// until a popup path closes the screen.
        /// </summary>
        void HandleOnPendingCardFlipComplete(object _sender, System.EventArgs _args)
        {
            m_PendingCard.OnCardFlipComplete -= HandleOnPendingCardFlipComplete;
           
            if (m_CurrentTotal > 0)
            {
                AddListeners();
            }

            m_IsPlaying = false;
        }

        /// <summary>
        /// On a positive total, the stake is added back first and then the gain on top. For 1,000
        /// won up to 4,000, that is ChangeChips(1000, true) followed by ChangeChips(3000).
        /// </summary>
        protected override void PlayOut()
        {
            if (m_CurrentTotal > 0)
            {
                AppContent.Instance.AudioManager.Play("LBCHIP1.wav", -1, 0, 0, null);
                AppContent.Instance.AudioManager.Play("LBHILOCLAP.wav", -1, 0, 0, null);

                Dictionary<string, object> vars = new Dictionary<string, object>();

                vars.Add("Winnings", m_CurrentTotal.ToString());

                AppContent.Instance.TrackingManager.TrackEvent("DoubleUp_Result_Success", vars);

                int difference = m_CurrentTotal - m_InitialTotal;
                AppContent.Instance.UserData.ChangeChips(m_InitialTotal, true);
                AppContent.Instance.UserData.ChangeChips(difference);
            }

            AppContent.Instance.MusicPlayer.PlayTrack(m_DataVO.ThemeInstanceData.Theme.AudioMusicID);

            AppContent.Instance.HostController.RestoreHostPosAndDepth();
            AppContent.Instance.DisclaimerController.RestoreDepth();

            if (!m_bUsedRescue)
            {
                AppContent.Instance.PlacementManager.CallPlacement("post_doubleup");
            }
            base.PlayOut();
        }

        /// <summary>
        /// Disposes the update handle, stops the tweens on every flipped card and removes the
        /// button listeners before the base cleanup runs.
        /// </summary>
        protected override void DisposeSelf()
        {
            if (m_UpdateHandle != null)
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            if (m_ActiveCards != null)
            {
                for (int i = 0; i < m_ActiveCards.Count; i++)
                {
                    m_ActiveCards[i].transform.DOKill();
                }
            }
            RemoveListeners();

            base.DisposeSelf();
        }
    }
}
