/*
 * Drives a HUD with two panels that slide in and out with DOTween: a daily progress bar and a
 * submission message bar. ShowProgressBar reads the current progress data, builds a set of UI
 * elements from the data items or reuses the existing ones, slides the bar in, marks newly
 * completed items, and has the blue or pink filler animate toward them. It then schedules the
 * caller's callback through the update handle. HideProgressBar slides the bar back and stops the
 * filler's particles. InitAfterPrefabLoadComplete must run first, since it records the shown and
 * hidden positions, parks both panels hidden and creates the update handle.
 */
namespace DRAVAVAN.Lotto.UI
{
    using DG.Tweening;
    using Altetia.DelayedExecution;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ProgressBarHUDController : BaseLottoUGUIController
    {
        #region Inner VARS
        private ProgressBarHUDContent m_Content;

        private UpdateHandle m_UpdateHandle;

        private Vector2 m_HiddenPos;
        private Vector2 m_ShownPos;

        private Vector2 m_SubmissionShownPos;
        private Vector2 m_SubmissionHiddenPos;

        private Action m_OnShowComplete;
        private Action m_OnHideComplete;

        /// <summary>
        /// Every instantiated element, including the blank elements that only host a Prize's bonus
        /// element; CleanProgressItems destroys all of these.
        /// </summary>
        private List<AbstractProgressBarElement> m_AllElements;
        /// <summary>
        /// Elements that stand for a data item, one per Card, Prize or VIPCard item in data order;
        /// a Prize is represented by its bonus element, not its blank.
        /// </summary>
        private List<AbstractProgressBarElement> m_RelevantElements;
        /// <summary>
        /// Elements counted as complete; it keeps growing across shows until the next rebuild.
        /// </summary>
        private List<AbstractProgressBarElement> m_CompletedElements;
        private List<DRAVAVAN.Lotto.Data.ProgressBarElementVO> m_DataVOs;
        /// <summary>
        /// Example: items Card, an unknown type, then Prize give relevant data indices 0 and 2,
        /// since the unknown item builds nothing.
        /// </summary>
        private List<int> m_RelevantDataIndices;
        /// <summary>
        /// Item count at the last build, compared with the current count to decide whether to
        /// rebuild.
        /// </summary>
        private int m_BuiltDataCount;

        private ProgressBarFiller m_ActiveFiller;

        private string m_ActiveProgressType;

        private bool m_IsDaytime;

        private float m_AspectRatio;

        /// <summary>
        /// Changes only when a ShowSubmissionBar or HideSubmissionBar tween completes, so a killed
        /// tween leaves the old value.
        /// </summary>
        private bool m_SubmissionBarIsShown;
        #endregion

        #region Constructor
        public ProgressBarHUDController() :
            base("UGUI HUD", "ProgressBarHUD_KProc.prefab", new string[] { "LibraryMyDailyProgressBarDefaultAssets" })
        {}
        #endregion

        public override void InitAfterPrefabLoadComplete()
        {
            // Self 
            base.InitAfterPrefabLoadComplete();

            // Cast
            this.m_Content = this.GetContent<ProgressBarHUDContent>();
            
            // Show & Hide Vars
            this.m_ShownPos = this.m_Content.Visuals.anchoredPosition;
            // The hidden position is the prefab position raised by the bar's own height: a
            // 200-high bar at y=0 hides at y=200.
            this.m_HiddenPos = new Vector2(this.m_ShownPos.x, this.m_ShownPos.y + this.m_Content.Visuals.rect.height);
            this.m_Content.Visuals.anchoredPosition = this.m_HiddenPos;

            // Show & Hide Vars (Submission)

            this.m_SubmissionShownPos = this.m_Content.SubmissionVisuals.anchoredPosition;
            // The submission bar hides the other way, lowered by its own height.
            this.m_SubmissionHiddenPos = new Vector2(this.m_SubmissionShownPos.x, this.m_SubmissionShownPos.y - this.m_Content.SubmissionVisuals.rect.height);
            this.m_Content.SubmissionVisuals.anchoredPosition = this.m_SubmissionHiddenPos;

            // Aspect Ratio

            float width = Screen.width;
            float height = Screen.height;

            // Kept at most 1 by dividing the shorter screen side by the longer: 1920x1080 and
            // 1080x1920 both give 0.5625. The value is passed to each bonus element.
            this.m_AspectRatio = width / height;

            if (this.m_AspectRatio > 1)
            {
                this.m_AspectRatio = height / width;
            }

            this.m_UpdateHandle = UpdateHandle.Create("Progress Bar HUD");
        }

        #region PUBLIC
        public void ShowContestEntrySubmissionBar(string _text, float _waitSeconds, TweenCallback _callback)
        {
            // Kills any tween on the submission panel, so this sequence starts from wherever the
            // panel currently stands.
            DOTween.Kill(this.m_Content.SubmissionVisuals);

            // When the bar is up, it slides out in 0.25s, swaps the text while hidden, slides back
            // in 0.25s, waits _waitSeconds, and slides out in 0.5s before _callback. Otherwise the
            // text is set at once and both slides take 0.5s. Neither path changes
            // m_SubmissionBarIsShown.
            if (this.m_SubmissionBarIsShown)
            {
                this.m_Content.SubmissionVisuals
                    .DOAnchorPos(this.m_SubmissionHiddenPos, 0.25f)
                    .SetEase(Ease.OutQuad)
                    .OnComplete(() =>
                    {
                        this.m_Content.SubmissionLbl.text = _text;
                        this.m_Content.SubmissionVisuals
                            .DOAnchorPos(this.m_SubmissionShownPos, 0.25f)
                            .SetEase(Ease.InQuad)
                            .OnComplete(() =>
                            {
                                this.m_Content.SubmissionVisuals
                                    .DOAnchorPos(this.m_SubmissionHiddenPos, 0.5f)
                                    .SetEase(Ease.OutQuad)
                                    .SetDelay(_waitSeconds)
                                    .OnComplete(_callback);
                            });                            
                    });
            }
            else
            {
                this.m_Content.SubmissionLbl.text = _text;
                this.m_Content.SubmissionVisuals
                    .DOAnchorPos(this.m_SubmissionShownPos, 0.5f)
                    .SetEase(Ease.InQuad)
                    .OnComplete(() =>
                    {
                        this.m_Content.SubmissionVisuals
                            .DOAnchorPos(this.m_SubmissionHiddenPos, 0.5f)
                            .SetEase(Ease.OutQuad)
                            .SetDelay(_waitSeconds)
                            .OnComplete(_callback);
                    });
            }
        }

        public void ShowSubmissionBar(string _text)
        {
            this.m_Content.SubmissionLbl.text = _text;

            DOTween.Kill(this.m_Content.SubmissionVisuals);

            this.m_Content.SubmissionVisuals
                .DOAnchorPos(this.m_SubmissionShownPos, 0.5f)
                .SetEase(Ease.InQuad)
                .OnComplete(() =>
                {
                    this.m_SubmissionBarIsShown = true;
                });
        }

        public void HideSubmissionBar()
        {
            DOTween.Kill(this.m_Content.SubmissionVisuals);

            this.m_Content.SubmissionVisuals
                .DOAnchorPos(this.m_SubmissionHiddenPos, 0.5f)
                .SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    this.m_SubmissionBarIsShown = false;
                });
        }

        public void ShowProgressBar(Action _onComplete)
        {
            // Replaces any earlier callback that has not yet been scheduled.
            this.m_OnShowComplete = _onComplete;

            // With a path game schedule id above 0 or no progress data, the bar is not shown, and
            // the callback runs 0.1 seconds later.
            if (AppContent.Instance.LottoPathManager.PathGameScheduleId > 0 || AppContent.Instance.LottoPathManager.ProgressBar == null)
            {
                this.HandleComplete(0.1f);
                return;
            }

            string type = AppContent.Instance.LottoPathManager.ProgressBar.Type;

            // Any type other than "Daytime" selects the pink filler.
            this.m_IsDaytime = type == "Daytime";
            this.m_DataVOs = AppContent.Instance.LottoPathManager.ProgressBar.Items;

            // Elements are rebuilt when the bar type or the item count changes. Otherwise the
            // existing elements and their completed list are reused.
            if (this.m_ActiveProgressType != type || this.m_BuiltDataCount != this.m_DataVOs.Count)
            {
                this.CleanProgressItems();

                this.m_ActiveProgressType = type;
                this.BuildProgressItems();

                // A fresh build with nothing complete finishes without showing the bar; when
                // elements are reused, the bar always slides in.
                if (this.m_CompletedElements.Count <= 0)
                {
                    this.HandleComplete(0.1f);
                    return;
                }
            }

            Debug.Log("[PP] - Animating");

            this.m_Content.Visuals
                .DOAnchorPos(this.m_ShownPos, 0.5f)
                .SetEase(Ease.InQuad)
                .OnComplete(this.HandleShowProgressBarComplete);
        }
        #endregion

        #region PRIVATE
        private void HandleShowProgressBarComplete()
        {
            Debug.Log("[PP] - Show Animating Complete");

            // Only the filler for the current type is left active.
            this.m_ActiveFiller = this.m_IsDaytime ? this.m_Content.BlueFiller : this.m_Content.PinkFiller;

            this.m_Content.BlueFiller.gameObject.SetActive(this.m_IsDaytime);
            this.m_Content.PinkFiller.gameObject.SetActive(!this.m_IsDaytime);

            // Relevant elements are matched to data items through the data index recorded for each
            // element when it was built.
            int index, total = this.m_RelevantElements.Count;

            // Walks the relevant elements in data order. Already complete elements are skipped,
            // elements whose data now reports completion get that data and join
            // m_CompletedElements, and the first incomplete one stops the walk. Example: with A
            // already complete, B newly completed and C not, B is added and index stops at C.
            for (index = 0; index < total; ++index)
            {
                AbstractProgressBarElement element = this.m_RelevantElements[index];

                if (element.IsComplete)
                {
                    continue;
                }

                Data.ProgressBarElementVO vo = this.m_DataVOs[this.m_RelevantDataIndices[index]];

                if (vo.IsCompleted)
                {
                    element.DataVO = vo;
                    this.m_CompletedElements.Add(element);
                }
                else
                {
                    break;
                }
            }

            if (this.m_CompletedElements.Count != 0)
            {
                // The element the walk stopped on, or null when the walk ran through every
                // relevant element and index equals the count.
                AbstractProgressBarElement elementToAlmostGet = index < m_RelevantElements.Count ? m_RelevantElements[index] : null;

                // Fill receives all completed elements, not only the new ones, plus the total item
                // count; HandleComplete runs from Fill's completion callback.
                this.m_ActiveFiller.Fill(this.m_CompletedElements, this.m_DataVOs.Count, elementToAlmostGet, () =>
                {
                    this.HandleComplete(1);
                });
            }
            else
            {
                this.HandleComplete(1);
            }
        }

        private void CleanProgressItems()
        {
            // Before the first build there is nothing to destroy.
            if (this.m_AllElements == null)
            {
                return;
            }

            for (int index = 0; index < this.m_AllElements.Count; ++index)
            {
                GameObject.Destroy(this.m_AllElements[index].gameObject);
            }

            this.m_AllElements.Clear();
            this.m_CompletedElements.Clear();
            this.m_RelevantElements.Clear();

            // Nulling the list marks the elements as gone; BuildProgressItems creates fresh lists,
            // including m_RelevantDataIndices.
            this.m_AllElements = null;
        }

        private void BuildProgressItems()
        {
            this.m_AllElements = new List<AbstractProgressBarElement>();
            this.m_RelevantElements = new List<AbstractProgressBarElement>();
            this.m_CompletedElements = new List<AbstractProgressBarElement>();
            this.m_RelevantDataIndices = new List<int>();
            this.m_BuiltDataCount = this.m_DataVOs.Count;
            
            for (int index = 0; index < this.m_DataVOs.Count; ++index)
            {
                Data.ProgressBarElementVO vo = this.m_DataVOs[index];

                // Every item but the last shows an arrow toward the next one; VIPCard elements
                // take no arrow flag.
                bool showArrow = index < this.m_DataVOs.Count - 1;

                // An item whose type is none of Card, Prize or VIPCard produces no element at all.
                if (vo.Type == "Card")
                {
                    ProgressBarBlankElement blankItem = GameObject.Instantiate<ProgressBarBlankElement>(this.m_Content.BlankElement);
                    blankItem.gameObject.SetActive(true);
                    blankItem.Init(vo, this.m_Content.ElementParent, showArrow);

                    this.m_AllElements.Add(blankItem);
                    this.m_RelevantElements.Add(blankItem);
                    this.m_RelevantDataIndices.Add(index);

                    if (blankItem.IsComplete)
                    {
                        this.m_CompletedElements.Add(blankItem);
                    }
                }
                else if (vo.Type == "Prize")
                {
                    // A Prize gets a blank element under ElementParent plus a bonus element
                    // parented to that blank's transform; only the bonus element is tracked as
                    // relevant and complete.
                    ProgressBarBlankElement blankItem = GameObject.Instantiate<ProgressBarBlankElement>(this.m_Content.BlankElement);
                    blankItem.gameObject.SetActive(true);
                    blankItem.Init(vo, this.m_Content.ElementParent, showArrow);

                    this.m_AllElements.Add(blankItem);

                    ProgressBarBonusElement bonusItem = GameObject.Instantiate<ProgressBarBonusElement>(this.m_Content.BonusElement);
                    bonusItem.gameObject.SetActive(true);
                    bonusItem.Init(vo, blankItem.transform, blankItem, this.m_AspectRatio);

                    this.m_AllElements.Add(bonusItem);
                    this.m_RelevantElements.Add(bonusItem);
                    this.m_RelevantDataIndices.Add(index);

                    if (bonusItem.IsComplete)
                    {
                        this.m_CompletedElements.Add(bonusItem);
                    }
                }
                else if (vo.Type == "VIPCard")
                {
                    ProgressBarVIPElement vipItem = GameObject.Instantiate<ProgressBarVIPElement>(this.m_Content.VIPElement);
                    vipItem.gameObject.SetActive(true);
                    vipItem.Init(vo, this.m_Content.ElementParent);

                    this.m_AllElements.Add(vipItem);
                    this.m_RelevantElements.Add(vipItem);
                    this.m_RelevantDataIndices.Add(index);

                    if(vipItem.IsComplete)
                    {
                        this.m_CompletedElements.Add(vipItem);
                    }
                }
            }
        }

        public void HideProgressBar(Action _onComplete)
        {
            Debug.Log("[PP] - Hiding");

            // Replaces any hide callback still pending from an earlier call.
            this.m_OnHideComplete = _onComplete;
            
            this.m_Content.Visuals
                .DOAnchorPos(this.m_HiddenPos, 0.5f)
                .SetEase(Ease.InQuad)
                .OnComplete(this.HandleHideProgressBarComplete);
        }

        private void HandleHideProgressBarComplete()
        {
            // The filler is null until the first show animation has finished.
            if (this.m_ActiveFiller != null)
            {
                this.m_ActiveFiller.StopParticles();
            }

            Debug.Log("[PP] - Hiding Complete");

            if (this.m_OnHideComplete != null)
            {
                Debug.Log("[PP] - Actual Call Hiding Complete");
                // Called once and then cleared, so a later completion without a new
                // HideProgressBar calls nothing.
                this.m_OnHideComplete();
                this.m_OnHideComplete = null;
            }
        }

        private void HandleComplete(float _delay)
        {
            Debug.Log("[PP] - Handle Complete");

            if (this.m_OnShowComplete != null)
            {
                Debug.Log("[PP] - Actual Call Handle Complete");
                // The stored delegate is handed to the delayed call before the field is cleared,
                // so it still runs while a repeated HandleComplete does nothing. The delay is 0.1s
                // when the show is skipped and 1s after the animation.
                this.m_UpdateHandle.CallLaterSeconds(_delay, m_OnShowComplete);
                this.m_OnShowComplete = null;
            }
        }
        #endregion

        #region OVERRIDE
        protected override void DisposeSelf()
        {
            // Clears AppContent's reference first, so nothing reaches this controller through it
            // during teardown.
            AppContent.Instance.ProgressBarHUDController = null;

            if (this.m_UpdateHandle != null)
            {
                this.m_UpdateHandle.Dispose();
                this.m_UpdateHandle = null;
            }

            // Killing the tweens on both panels keeps their completion callbacks from running
            // against the cleared content.
            DOTween.Kill(this.m_Content.SubmissionVisuals);
            DOTween.Kill(this.m_Content.Visuals);
            // A fill still running reports its end through HandleComplete, which then has nothing to call.
            this.m_OnShowComplete = null;

            this.m_Content = null;

            base.DisposeSelf();
        }
        #endregion
    }
}
