/*
 * Builds the fifteen-cell scratch card and decides when it is fully scratched. After the base
 * prefab setup, the theme is applied and InitCard clones the template fifteen times. Seven random
 * cells get one shared number with the prize, and the eight others get filler data. On every
 * scratch update, CheckForScratches marks at most one unscratched cell under the pointer. Once all
 * fifteen are counted, it reveals the surface, highlights the seven matches, waits two seconds and
 * shows the reward modal. RevealAll reaches the same end from the reveal-all path.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using System.Collections.Generic;
    using DG.Tweening;
    using DRAVAVAN.Lotto.Data;
    using UnityEngine;

    /// <summary>
    /// The larger scratch card: fifteen cells, seven of which hold the same number with the prize.
    /// Its view has the same parts as the 3 of 6 card (a grid filled from a number template), so it
    /// uses that content.
    /// </summary>
    public class ViewScratchCard7of15Controller : ViewScratchCardController
    {
        private const int MATCHING_NUMBERS_COUNT = 7;

        /// <summary>
        /// 15 - 7 leaves 8 filler cells; this count of marked cells also triggers the automatic
        /// reveal.
        /// </summary>
        private const int TOTAL_NUMBERS_COUNT = 15;

        private ViewScratchCard3of6Content m_Content;

        /// <summary>
        /// These are the seven cells holding the shared number, highlighted by ShowMatch on reveal.
        /// </summary>
        private readonly List<ScratchCardNumber> m_MatchNumbers = new List<ScratchCardNumber>();

        /// <summary>
        /// Each cell's data object is the key, and its IsScratched flag records that the cell was
        /// counted.
        /// </summary>
        private readonly Dictionary<ScratchCardNumberVO, ScratchCardNumber> m_NumbersLookup = new Dictionary<ScratchCardNumberVO, ScratchCardNumber>();

        /// <summary>
        /// Counts distinct cells marked, from 0 up to 15.
        /// </summary>
        private int m_Scratched;

        public ViewScratchCard7of15Controller(ViewScratchCardInitData _data)
            : base(_data, "ViewScratchCards7of15_KProc.prefab", new[] { "LibraryViewScratchCardsDefaultAssets" })
        {
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<ViewScratchCard3of6Content>();

            // The cells copy the label materials of the template, so the theme goes first.
            ApplyTheme();
            // InitCard clones the template, so it must follow ApplyTheme.
            InitCard();
        }

        protected override void HandleOnScratchUpdate(object sender, System.EventArgs e)
        {
            base.HandleOnScratchUpdate(sender, e);

            CheckForScratches();
        }

        protected override string GetTutorialFlag()
        {
            return TutorialConstants.TUTORIAL_SCRATCH_CARD_7_15;
        }

        protected override GenericErrorDataVO GetHelpDataVO()
        {
            return GenericErrorDataVO.Create()
                .AddHeader("HOW TO PLAY")
                .AddMessage("Scratch all 15 numbers. Find the same number 7 times to win the prize shown with it!")
                .AddButton("OK");
        }

        protected override Sequence RevealAll()
        {
            Sequence sequence = base.RevealAll();
            // The matches light up 0.1 s into the base reveal, and the reward modal follows after
            // an extra two seconds.
            sequence.InsertCallback(0.1f, () => m_Content.ShowMatch(m_MatchNumbers));
            sequence.AppendInterval(2f);
            sequence.OnComplete(ShowRewardModal);

            return sequence;
        }

        protected override void ApplyTheme()
        {
            base.ApplyTheme();

            m_Content.TitleTxt.fontSharedMaterial = m_Content.TitleLabelMaterial;
            m_Content.MatchNumberTemplate.PrizeValueLabelMaterialCash = m_Content.PrizeValueLabelMaterialCash;
            m_Content.MatchNumberTemplate.PrizeValueLabelMaterialTokens = m_Content.PrizeValueLabelMaterialTokens;
            m_Content.MatchNumberTemplate.PrizeTypeLabelMaterial = m_Content.PrizeTypeLabelMaterial;
        }

        /// <summary>
        /// Seven cells share one number and show the prize; the eight others are fillers that never
        /// repeat a number.
        /// </summary>
        private void InitCard()
        {
            int prize = m_DataVO.LottoPathData.IsWinner ? m_DataVO.LottoPathData.Prize.DollarValue : m_DataVO.LottoPathData.IWEPrizeVO.PrizeValue;
            // The prize leaves both filler pools, so no filler shows it; a 500 prize removes 500
            // from both the token and the cash lists.
            m_FakeTokens.Remove(prize);
            m_FakeCash.Remove(prize);

            // The template stays hidden; only the clones are activated.
            m_Content.MatchNumberTemplate.gameObject.SetActive(false);
            List<ScratchCardNumber> cells = new List<ScratchCardNumber>();
            for (int i = 0; i < TOTAL_NUMBERS_COUNT; i++)
            {
                ScratchCardNumber cell = Object.Instantiate(m_Content.MatchNumberTemplate);
                // Passing false keeps the clone's local layout values instead of its world
                // position.
                cell.transform.SetParent(m_Content.MatchNumbersContainer.transform, false);
                cell.gameObject.SetActive(true);
                cells.Add(cell);
            }

            // One number is drawn once and reused for all seven matching cells.
            int number = m_FakeNumbers.RemoveAtRandom();
            for (int i = 0; i < MATCHING_NUMBERS_COUNT; i++)
            {
                ScratchCardNumberVO data = GetWinnerVO(number, prize);
                // Taking cells at random scatters the seven matches over the grid.
                ScratchCardNumber cell = cells.RemoveAtRandom();
                cell.Data = data;
                m_NumbersLookup.Add(data, cell);
                m_MatchNumbers.Add(cell);
            }

            while (cells.Count > 0)
            {
                ScratchCardNumberVO data = GetFillerVO(false);
                ScratchCardNumber cell = cells.RemoveAtRandom();
                cell.Data = data;
                m_NumbersLookup.Add(data, cell);
            }
        }

        /// <summary>
        /// Each cell counts once, the first found under the pointer; the card reveals itself once
        /// every cell has been crossed.
        /// </summary>
        private void CheckForScratches()
        {
            foreach (KeyValuePair<ScratchCardNumberVO, ScratchCardNumber> cell in m_NumbersLookup)
            {
                // A cell counts only if it is not yet marked and the pointer's screen position
                // lies inside its rect, as seen by the canvas camera.
                if (!cell.Key.IsScratched && RectTransformUtility.RectangleContainsScreenPoint(cell.Value.rectTransform, Input.mousePosition, m_Canvas.worldCamera))
                {
                    cell.Key.IsScratched = true;

                    // The m_IsRevealed check keeps this reveal from running when the card is
                    // already revealed.
                    if (++m_Scratched >= TOTAL_NUMBERS_COUNT && !m_IsRevealed)
                    {
                        Sequence sequence = DOTween.Sequence();
                        sequence.Append(RevealScratchableSurface());
                        sequence.Append(m_Content.ShowMatch(m_MatchNumbers));
                        sequence.AppendInterval(2f);
                        sequence.AppendCallback(ShowRewardModal);
                    }

                    // Stopping at the first hit counts one cell per update, in dictionary order.
                    break;
                }
            }
        }
    }
}
