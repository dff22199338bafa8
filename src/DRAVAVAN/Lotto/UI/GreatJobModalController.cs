/*
 * Presents a reward modal after a path step completes and credits its token reward to the user.
 * After the prefab loads, the controller scales the visuals and routes particle rendering into a
 * texture. It then fills one of three reward layouts, adds the reward to the user's tokens and
 * primes GreatJobTransitionManager. PlayIn hides the loader and runs the manager's intro sequence,
 * and the continue button is wired only once play-in completes. Continue clears the modal, PlayOut
 * runs the outro, and DisposeSelf releases the update handle, tweens and render texture.
 * GreatJobTransitionManager records on-screen positions in Init, parks elements off screen, and
 * tweens them back.
 */
using System;
using DG.Tweening;
using Altetia.Command;
using Altetia.AssetManagement;
using Altetia.UGUI.Controls;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Controls;
using DRAVAVAN.Lotto.Util;
using TMPro;
using Altetia.DelayedExecution;
using UnityEngine.UI;
using UnityEngine;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
    public class GreatJobModalController : AbstractModalController
    {
        private int m_TargetOldTokenAmount;
        private int m_CurrentOldTokenAmount;
        private int m_TargetNewTokenAmount;
        private int m_CurrentNewTokenAmount;
        private GreatJobModalContent m_Content;
        /// <summary>
        /// May be null; the token credit, button label and token amount labels are all skipped in
        /// that case.
        /// </summary>
        private LoadLottoPathSRVO m_DataVO;
        private GreatJobDataVO m_GreatJobDataVO;
        /// <summary>
        /// Per-frame callback source used by UpdateTokenLabel rollups; disposed and nulled in
        /// DisposeSelf.
        /// </summary>
        private UpdateHandle m_UpdateHandle;
        private RenderTexture m_ParticleRenderTexture;

        /// <summary>
        /// Rollup rate in token units per second; MAX_ROLLUP_LENGTH caps a rollup at about two
        /// seconds by raising the rate for large deltas.
        /// </summary>
        private const int ROLLUP_SPEED = 300;
        private const float MAX_ROLLUP_LENGTH = 2f;

        public GreatJobModalController(object _data, GreatJobDataVO greatJobDataVO)
            : base("UGUI MODAL", "GreatJobModal_KProc.prefab", new string[] { "LibraryL22GreatJobAssets" })
        {
            // A non-null object of another type throws InvalidCastException here, while null stays
            // null and disables the data-driven parts.
            m_DataVO = (LoadLottoPathSRVO) _data;
            m_GreatJobDataVO = greatJobDataVO;
            m_UpdateHandle = UpdateHandle.Create("Great Job Modal");
        }

        protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
        {
            // Inserting at index 0 makes the loader appear before the other preload steps run;
            // PlayIn hides it again.
            _preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();
            this.m_Content = base.GetContent<GreatJobModalContent>();

            // SetupLayout depends on m_Content being assigned above, and it reads
            // m_GreatJobDataVO, which must be non-null.
            SetupAspectScale();
            SetupParticles();
            SetupLayout();

            if (m_DataVO != null)
            {
                // Update tokens
                AppContent.Instance.UserData.Tokens += m_DataVO.Element.MessageRewardQuantity;
            }

            if (m_DataVO != null)
            {
                this.m_Content.ContinueBtnLbl.text = this.m_DataVO.Element.MessageButton;
            }
            // Init captures the on-screen positions and parks elements off screen, so it must run
            // before PlayIn calls StartIntro.
            this.m_Content.TransitionManager.Init(m_GreatJobDataVO);
            this.m_Content.DisclaimerLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_DISCLAIMER");
        }

        protected override void PlayIn()
        {
            AppContent.Instance.GenericLoader.HideLoader(null, true);

            // play sound
            AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");

            // PlayInComplete runs only when the whole intro sequence finishes, and the continue
            // listener is attached after that in InitAfterPlayInComplete.
            m_Content.TransitionManager.StartIntro().OnComplete(PlayInComplete);
        }

        protected override void InitAfterPlayInComplete()
        {
            AddListeners();
        }

        private void SetupAspectScale()
        {
            var scale = AspectRatioUtil.GetFullScale();
            m_Content.Visuals.localScale = scale;
            m_Content.ParticleContainer.localScale = scale;
            m_Content.DisclaimerContainer.localScale = scale;
            m_Content.BottomEffectsBack.localScale = scale;
            m_Content.BottomEffectsFront.localScale = scale;
        }

        private void SetupParticles()
        {
            // Render particle texture on a camera
            m_ParticleRenderTexture = new RenderTexture(Screen.width, Screen.height, 24);
            m_Content.ParticleCamera.targetTexture = m_ParticleRenderTexture;
            m_Content.ParticleRawImageBack.texture = m_ParticleRenderTexture;
            m_Content.ParticleRawImageFront.texture = m_ParticleRenderTexture;
            m_Content.ParticleCamera.Render();
        }

        private void SetupLayout()
        {
            // The flags toggle containers independently, so several can be visible at once, but
            // the else-if chain fills labels for only one.
            m_Content.Container2X.SetActive(m_GreatJobDataVO.ShouldShow2X);
            m_Content.ContainerVIP.SetActive(m_GreatJobDataVO.ShouldShowVIP);
            m_Content.ContainerTokens.SetActive(m_GreatJobDataVO.ShouldShowTokens);

            if (m_GreatJobDataVO.ShouldShow2X)
                Setup2XLayout();
            else if (m_GreatJobDataVO.ShouldShowTokens)
                SetupTokensLayout();
            else if (m_GreatJobDataVO.ShouldShowVIP)
                SetupVIPLayout();
        }

        private void Setup2XLayout()
        {
            m_Content.Header2XLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_HEADER_2X");
            // The first name is shown only when the pending user data reports a real full name;
            // otherwise the label is left empty.
            m_Content.Name2XLbl.text = AppContent.Instance.PendingLocalLoadUserData.HasActualFullName() ? AppContent.Instance.PendingLocalLoadUserData.FirstName : string.Empty;
            m_Content.Message2XLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_MESSAGE_2X");
        }

        private void SetupTokensLayout()
        {
            m_Content.HeaderTokensLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_HEADER_TOKENS");

            if (m_DataVO != null)
            {
                // "N0" uses the current culture's group separator with no decimals, e.g. 12500
                // becomes "12,500 Tokens" in an English culture.
                m_Content.TokensAmountLbl.text = m_DataVO.Element.MessageRewardQuantity.ToString("N0") + " Tokens";
            }

            m_Content.MessageTokensLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_MESSAGE_TOKENS");
        }

        private void SetupVIPLayout()
        {
            m_Content.HeaderVIPLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_HEADER_VIP");
            m_Content.SubHeaderVIPLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_SUB_HEADER_VIP");

            if (m_DataVO != null)
            {
                m_Content.TokensAmountVIPLbl.text = m_DataVO.Element.MessageRewardQuantity.ToString("N0") + " Tokens";
            }

            m_Content.MessageVIPLbl.text = AppContent.Instance.LocaleManager.GetCopy("CP_20_GREAT_JOB_MESSAGE_VIP");
        }

        private void UpdateTokenLabel(int target, int current, TextMeshProUGUI label)
        {
            // Worked example: delta 900 gives 900/300 = 3, which is above 2, so the rate becomes
            // ceil(900/2) = 450 per second and the rollup finishes in about 2 s. Delta 300 gives
            // 1, so the rate stays 300 and takes about 1 s.
            float delta = (float) target - (float) current;
            float rollupSpeed = (delta / ROLLUP_SPEED) > MAX_ROLLUP_LENGTH 
                ? Mathf.CeilToInt(delta / MAX_ROLLUP_LENGTH) : ROLLUP_SPEED;

            // Declared as null first so the lambda can reference itself and unsubscribe once the
            // target is reached.
            EventHandler eventHandle = null;
            eventHandle = (sender, e) =>
            {
                // The per-frame step truncates to int, e.g. 450 * 0.016 = 7.2 adds 7; if target is
                // not above current, the first tick snaps to target and unsubscribes.
                current += (int) (rollupSpeed*Time.deltaTime);
                if (current >= target)
                {
                    current = target;
                    m_UpdateHandle.OnUpdate -= eventHandle;
                }

                label.text = current.ToString("N0");
            };

            m_UpdateHandle.OnUpdate += eventHandle;
        }

        void HandleContinueBtnOnClick(object sender, UGUIInteractionEventArgs e)
        {
            AppContent.Instance.AudioManager.Play("LBBTN3.wav");

            // Listeners are detached before ClearSelf so repeated clicks during the outro do
            // nothing.
            RemoveListeners();
            ClearSelf();
        }

        private void AddListeners()
        {
            m_Content.ContinueBtn.OnClick += HandleContinueBtnOnClick;
        }

        private void RemoveListeners() 
        {
            m_Content.ContinueBtn.OnClick -= HandleContinueBtnOnClick;
        }

        protected override void PlayOut()
        {
            AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");
            // PlayOutComplete fires only after the 0.5 s outro sequence ends.
            m_Content.TransitionManager.StartOutro().OnComplete(PlayOutComplete);
        }

        protected override void DisposeSelf()
        {
            RemoveListeners();

            if(m_UpdateHandle != null)
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            m_Content.TransitionManager.Clear();

            if (m_ParticleRenderTexture != null)
            {
                // The camera is detached before Release and Destroy so it no longer targets the
                // freed texture.
                m_Content.ParticleCamera.targetTexture = null;
                m_ParticleRenderTexture.Release();
                UnityEngine.Object.Destroy(m_ParticleRenderTexture);
                m_ParticleRenderTexture = null;
            }

            m_DataVO = null;
            m_GreatJobDataVO = null;
            m_Content = null;

            base.DisposeSelf();
        }
    }

    [Serializable]
    public class GreatJobTransitionManager
    {
        #region Inspector variables

        [Header("RectTransforms")]
        [SerializeField]
        public RectTransform MessageBox;
        [SerializeField]
        public RectTransform Logo;
        [SerializeField]
        public RectTransform IconVIP;
        [SerializeField]
        public RectTransform Icon2X;

        [Header("Particles")]
        [SerializeField]
        public ParticleSystem TokenParticles;

        #endregion

        // Private Model properties
        private Vector2 m_MessageBoxStartPos;
        /// <summary>
        /// Each end position is the element's parked, off-screen position; each start position is
        /// its authored on-screen position captured in Init.
        /// </summary>
        private Vector2 m_MessageBoxEndPos;
        private Vector2 m_LogoStartPos;
        private Vector2 m_LogoEndPos;
        private GreatJobDataVO m_DataVO;


        public void Init(GreatJobDataVO vo)
        {
            m_DataVO = vo;
            m_MessageBoxStartPos = MessageBox.anchoredPosition;
            // Example: an authored y of 0 parks the message box at y -1600, below the view, ready
            // to slide up.
            var msgBoxEndPos = m_MessageBoxStartPos;
            msgBoxEndPos.y -= 1600;
            m_MessageBoxEndPos = msgBoxEndPos;
            MessageBox.anchoredPosition = m_MessageBoxEndPos;

            m_LogoStartPos = Logo.anchoredPosition;
            var logoEndPos = m_LogoStartPos;
            // The logo is parked 500 units above its authored position.
            logoEndPos.y += 500;
            m_LogoEndPos = logoEndPos;
            Logo.anchoredPosition = m_LogoEndPos;

            // Only one icon is shrunk to zero, with VIP checked before 2X; StartIntro grows the
            // same one back using the same order.
            if (m_DataVO.ShouldShowVIP)
                IconVIP.localScale = Vector3.zero;
            else if (m_DataVO.ShouldShow2X)
                Icon2X.localScale = Vector3.zero;
        }

        public Sequence StartIntro()
        {
            var sequence = DOTween.Sequence();
            // Timeline: the message box slides in from 1.0 to 1.5 s, then the logo and the chosen
            // icon animate from 1.5 to 2.0 s, so the sequence lasts 2 s.
            sequence.Insert(1f, MessageBox.DOAnchorPos(m_MessageBoxStartPos, .5f, false).SetEase(Ease.OutBack));
            sequence.Insert(1.5f, Logo.DOAnchorPos(m_LogoStartPos, .5f));

            if (m_DataVO.ShouldShowVIP)
                sequence.Insert(1.5f, IconVIP.DOScale(1, .5f).SetEase(Ease.OutBack));
            else if (m_DataVO.ShouldShow2X)
                sequence.Insert(1.5f, Icon2X.DOScale(1, .5f).SetEase(Ease.OutBack));
            
            // play token motion blur
            TokenParticles.startDelay = 1f;
            TokenParticles.Play();

            return sequence;
        }

        public Sequence StartOutro()
        {
            var sequence = DOTween.Sequence();
            // The message box drops back to its parked position with InBack easing over 0.5 s.
            sequence.Insert(0, MessageBox.DOAnchorPos(m_MessageBoxEndPos, .5f, false).SetEase(Ease.InBack));
            sequence.Insert(0, Logo.DOAnchorPos(m_LogoStartPos, .5f).SetEase(Ease.InQuad));

            // play token motion blur
            TokenParticles.startDelay = 0.25f;
            TokenParticles.Play();

            return sequence;
        }

        public void Clear()
        {
            // Killing tweens on every animated transform stops sequence callbacks from firing
            // after the controller is disposed.
            MessageBox.DOKill();
            Logo.DOKill();
            Icon2X.DOKill();
            IconVIP.DOKill();
            m_DataVO = null;
    }
    }
}
