/*
 * Runs the shared lifecycle for the tutorial overlays that the other controllers in this document
 * derive from. After the prefab loads, each blocker renderer is drawn into BlockerCam and then
 * hidden, and the camera for the blocker is cached. PlayIn places the host and pops in the message
 * bubble. Once PlayIn completes, the blocker, Next button and arrow tweens are wired up. Presses
 * that land inside a blocker's rectangle are passed on through the interaction manager. PlayOut
 * undoes that wiring and shrinks the bubble, and PlayOutComplete then restores the host.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class BaseTutorialController : BaseLottoTK2DController
    {
        /// <summary>
        /// Camera that serves the Blocker object; CheckForPassThrough uses it to project blocker
        /// bounds into screen space.
        /// </summary>
        private Camera m_Camera;

        /// <summary>
        /// Read in both PlayIn and PlayOut, so it must not change between them: PlayOut relies on
        /// it to decide whether to wait for the bubble's scale-out tween.
        /// </summary>
        protected bool m_ShouldShowMessage;

        protected string m_Message;

        /// <summary>
        /// Applied to the Next button's active state in PlayIn; subclasses set it either in their
        /// constructor or after base.InitAfterPrefabLoadComplete.
        /// </summary>
        protected bool m_ShouldShowNextBtn;

        protected BaseTutorialContent m_Content;

        public BaseTutorialController (string contentPrefabID) : base("TK2D TUTORIAL", contentPrefabID, new string[]{ "LibraryCommonAssets" })
        {
        }

        public override void InitAfterPrefabLoadComplete ()
        {
            m_Content = GetContent<BaseTutorialContent>();

            // The blocker camera is initialized and cleared before any renderer is drawn into it.
            // The hide loop below must stay after the draw loop, so each renderer is still active
            // when it is passed to Draw.
            m_Content.BlockerCam.Initialize();

            m_Camera = Altetia.TK2D.Interaction.InteractionManager.Instance.GetCameraForInteractiveObject(m_Content.Blocker);
            
            m_Content.BlockerCam.Clear();
            for(int i = 0; i < m_Content.Blockers.Length; ++i)
            {
                m_Content.BlockerCam.Draw(m_Content.Blockers[i]);
            }

            m_Content.MessageGO.SetActive(false);

            // Hide blockers
            for(int i = 0; i < m_Content.Blockers.Length; ++i)
            {
                m_Content.Blockers[i].gameObject.SetActive(false);
            }

            base.InitAfterPrefabLoadComplete();
        }

        protected override void PlayIn ()
        {
            // Host placement reads the content's own z position, so the host's depth follows
            // wherever the prefab sits. ShouldHostBeFull chooses between the full and half host
            // positions.
            m_Content.NextBtn.gameObject.SetActive(m_ShouldShowNextBtn);

            // Set our stuff
            if(m_Content.ShouldHostBeFull)
            {
                AppContent.Instance.HostController.SetHostPosAndDepth(DRAVAVAN.Lotto.Data.HostPositionConstants.HOST_POSITION_FULL,
                                                                      m_Content.transform.position.z);
            }
            else
            {
                AppContent.Instance.HostController.SetHostPosAndDepth(DRAVAVAN.Lotto.Data.HostPositionConstants.HOST_POSITION_HALF,
                                                                      m_Content.transform.position.z);
            }

            if(m_ShouldShowMessage)
            {
                m_Content.MessageLbl.text = m_Message;

                // The bubble starts at zero scale and grows to one over 0.5 s with OutBack, which
                // overshoots slightly before settling.
                m_Content.MessageGO.transform.localScale = Vector3.zero;
                m_Content.MessageGO.SetActive(true);
                m_Content.MessageGO.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
            }

            base.PlayIn();
        }

        protected override void InitAfterPlayInComplete ()
        {
            base.InitAfterPlayInComplete();

            // Handlers are attached only after PlayIn completes, so presses made during the intro
            // animation are not handled here.
            m_Content.Blocker.OnDown += HandleBlockerOnDown;
            m_Content.Blocker.OnUp += HandleBlockerOnUp;

            m_Content.NextBtn.OnPressed += HandleOnNextPressed;

            for(int i = 0, cnt = m_Content.Arrows.Length; i < cnt; ++i)
            {
                // Each arrow moves 0.3 units along its local right axis and back, 0.5 s per leg.
                // Because of int.MaxValue and Yoyo the loop runs effectively without end, until
                // PlayOut kills the tweens on each arrow transform.
                m_Content.Arrows[i].DOLocalMove(m_Content.Arrows[i].localPosition + m_Content.Arrows[i].right * 0.3f, 0.5f).SetLoops(int.MaxValue, LoopType.Yoyo).SetEase(Ease.InOutQuad);
            }
        }

        private void HandleOnNextPressed (object _sender, Altetia.TK2D.Interaction.InteractionEventArgs _e)
        {
            // The handler detaches itself, so only the first press reaches OnNextBtnPressed.
            m_Content.NextBtn.OnPressed -= HandleOnNextPressed;

            OnNextBtnPressed();
        }

        /// <summary>
        /// Hook for subclasses; the base does nothing on a Next press.
        /// </summary>
        protected virtual void OnNextBtnPressed ()
        {
            
        }

        void HandleBlockerOnDown (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            CheckForPassThrough(e.Target.MouseScreenPosition);
        }

        /// <summary>
        /// Each blocker's world bounds are shrunk on x and y by 25.5% of their size. Bounds.Expand
        /// with a negative amount reduces the size by that amount: a width of 2 gets -0.51 and
        /// becomes 1.49, with an x extent of 0.745. Three front corners are then projected through
        /// m_Camera, and the min and max of their screen coordinates form the rectangle, so a
        /// flipped projection still gives a valid rectangle. The first blocker containing the
        /// pointer calls ContinueCast and stops the loop; pointers outside every rectangle are left
        /// to the blocker.
        /// </summary>
        void CheckForPassThrough (Vector2 _mousePos)
        {
            for(int i = 0; i < m_Content.Blockers.Length; ++i)
            {
                Bounds bounds = m_Content.Blockers[i].bounds;
                Vector3 boundsExpansion = new Vector3(-0.255f * bounds.size.x, -0.255f * bounds.size.y, 0.0f);

                bounds.Expand(boundsExpansion);

                Vector3 c = bounds.center;                
                Vector3 e = bounds.extents;

                Vector3 topLeft     = m_Camera.WorldToScreenPoint(new Vector3(c.x - e.x, c.y + e.y, c.z - e.z));                
                Vector3 topRight    = m_Camera.WorldToScreenPoint(new Vector3(c.x + e.x, c.y + e.y, c.z - e.z));
                Vector3 bottomLeft  = m_Camera.WorldToScreenPoint(new Vector3(c.x - e.x, c.y - e.y, c.z - e.z));

                // Left
                float left = topLeft.x < topRight.x ? topLeft.x : topRight.x;
                // Right
                float right = topLeft.x > topRight.x ? topLeft.x : topRight.x;
                // Bottom
                float bottom = topLeft.y < bottomLeft.y ? topLeft.y : bottomLeft.y;
                // Top
                float top = topLeft.y > bottomLeft.y ? topLeft.y : bottomLeft.y;

                // Check is the mouse is in the box.
                if (_mousePos.x >= left && _mousePos.x <= right && _mousePos.y >= bottom && _mousePos.y <= top) 
                {
                    Altetia.TK2D.Interaction.InteractionManager.Instance.ContinueCast();
                    break;
                }
            }
        }

        /// <summary>
        /// Both down and up run the same check, so a press and its release are each passed on
        /// separately when inside a blocker.
        /// </summary>
        void HandleBlockerOnUp (object sender, Altetia.TK2D.Interaction.InteractionEventArgs e)
        {
            CheckForPassThrough(e.Target.MouseScreenPosition);
        }

        protected override void PlayOut ()
        {
            for(int i = 0, cnt = m_Content.Arrows.Length; i < cnt; ++i)
            {
                // DOTween.Kill on each transform stops the endless yoyo started in
                // InitAfterPlayInComplete.
                DOTween.Kill(m_Content.Arrows[i]);
            }

            // Removing a handler that is not attached is a no-op for C# events, so detaching again
            // in DisposeSelf is harmless.
            m_Content.Blocker.OnDown -= HandleBlockerOnDown;
            m_Content.Blocker.OnUp -= HandleBlockerOnUp;

            m_Content.NextBtn.OnPressed -= HandleOnNextPressed;

            if(m_ShouldShowMessage)
            {
                // With a bubble shown, PlayOutComplete waits for the 0.5 s InBack shrink; without
                // one it runs at once.
                m_Content.MessageGO.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(PlayOutComplete);
            }
            else
            {
                PlayOutComplete();
            }
        }

        protected override void PlayOutComplete ()
        {
            // Undoes the SetHostPosAndDepth made in PlayIn before the base class finishes the
            // teardown.
            AppContent.Instance.HostController.RestoreHostPosAndDepth();

            base.PlayOutComplete();
        }    

        protected override void DisposeSelf ()
        {
            m_Content.Blocker.OnDown -= HandleBlockerOnDown;
            m_Content.Blocker.OnUp -= HandleBlockerOnUp;

            m_Content.NextBtn.OnPressed -= HandleOnNextPressed;

            // Handlers are detached before m_Content is nulled, since each removal needs the
            // content's Blocker and NextBtn.
            m_Content = null;

            base.DisposeSelf();
        }
    }
    /// <summary>
    /// Serialized references that a tutorial prefab supplies to BaseTutorialController.
    /// </summary>
    public class BaseTutorialContent : BaseLottoTK2DContent
    {
        [Header("GameObjects")]
        [SerializeField]
        public GameObject MessageGO;

        [Header("Transforms")]
        [SerializeField]
        public Transform[] Arrows;
        
        [Header("TextMeshPros")]
        [SerializeField]
        public TextMeshPro MessageLbl;

        [Header("Buttons")]
        [SerializeField]
        public BaseLottoBlastButton NextBtn;

        [Header("Misc")]
        [SerializeField]
        public bool ShouldHostBeFull;

        [SerializeField]
        public Altetia.TK2D.Interaction.InteractiveObject Blocker;

        [SerializeField]
        public TutorialBlockerCamera BlockerCam;

        [SerializeField]
        public Renderer[] Blockers;
    }
}
