/*
 * Runs a 3-of-6 scratch card. After the prefab loads, it themes the cell template, clones six
 * cells into the grid, and gives three of them winning data and the other three filler data. Each
 * scratch update marks at most one unscratched cell under the pointer. Once all six are scratched
 * and the card is not yet revealed, it reveals the surface, highlights the three winning cells,
 * waits two seconds and shows the reward modal. RevealAll reaches the same highlight and modal
 * through the base reveal.
 */
namespace DRAVAVAN.Lotto.Game.ScratchCard
{
    using System.Collections.Generic;
    using Lotto.Data;
    using DG.Tweening;
    using UnityEngine;

    public class ViewScratchCard3of6Controller : ViewScratchCardController
    {
        private const int m_MatchingNumbersCount = 3;

        private const int m_TotalNumbersCount = 6;

        private ViewScratchCard3of6Content m_Content;

        private int m_MatchesRevealed;

        private readonly List<ScratchCardNumber> m_MatchNumbers = new List<ScratchCardNumber>();

        private readonly Dictionary<ScratchCardNumberVO, ScratchCardNumber> m_MatchNumbersLookup = new Dictionary<ScratchCardNumberVO, ScratchCardNumber>();

        private int m_Scratched;

        private int m_ScratchedTotal;

        public ViewScratchCard3of6Controller(ViewScratchCardInitData _data)
            : base(_data, "ViewScratchCards3of6_KProc.prefab", new[] { "LibraryViewScratchCardsDefaultAssets" })
        {
            // Every one of the six cells must be scratched before the automatic reveal.
            this.m_ScratchedTotal = m_TotalNumbersCount;
        }

        public override void InitAfterPrefabLoadComplete()
        {
            base.InitAfterPrefabLoadComplete();

            m_Content = this.GetContent<ViewScratchCard3of6Content>();

            // ApplyTheme must run before InitCard, because it puts the materials on the template
            // and InitCard's clones take them from it.
            this.ApplyTheme();
            this.InitCard();
        }
        
        protected override void HandleOnScratchUpdate(object sender, System.EventArgs e)
        {
            base.HandleOnScratchUpdate(sender, e);

            this.CheckForScratches(m_ScratchPosition);
        }

        protected override string GetTutorialFlag()
        {
            return TutorialConstants.TUTORIAL_SCRATCH_CARD_3_6;
        }

        protected override GenericErrorDataVO GetHelpDataVO()
        {
            var gdvo = GenericErrorDataVO.Create()
                   .AddHeader("25scHTP_header", true)
                   .AddMessage("25scHTP_body", true)
                   .AddButton("25scHTP_button", null, true);

            return gdvo;
        }

        protected override Sequence RevealAll()
        {
            var sequence = base.RevealAll();
            // The callback only starts ShowMatch's own sequence at 0.1 s, so the highlight runs
            // alongside the base reveal; the two-second interval then delays the modal.
            sequence.InsertCallback
            (
                0.1f,
                () => m_Content.ShowMatch(m_MatchNumbers)
            );

            sequence.AppendInterval(2f);

            sequence.OnComplete(ShowRewardModal);

            return sequence;
        }

        private void InitCard()
        {
            // Cell size scales with the canvas aspect ratio relative to 1.8: a 1920x1080 canvas
            // gives 1.778 / 1.8 ≈ 0.99, and a 2340x1080 canvas about 1.20. Each call multiplies
            // the current cell size again.
            var ratio = (float)this.m_Canvas.pixelRect.width / this.m_Canvas.pixelRect.height;
            var cellSizeRatio = ratio / 1.8f;

            this.m_Content.MatchNumbersContainer.cellSize *= cellSizeRatio;

            // Winners show the prize's dollar value, and other cards show the IWEPrizeVO value.
            var lastMatchingNumber = m_DataVO.LottoPathData.IsWinner ? m_DataVO.LottoPathData.Prize.DollarValue : m_DataVO.LottoPathData.IWEPrizeVO.PrizeValue;

            // Only the first occurrence in each fake list is removed; later duplicates stay.
            var fakeLookupIndex = this.m_FakeTokens.IndexOf( lastMatchingNumber );
            if ( fakeLookupIndex != -1 )
            {
                this.m_FakeTokens.RemoveAt( fakeLookupIndex );
            }

            fakeLookupIndex = this.m_FakeCash.IndexOf( lastMatchingNumber );
            if ( fakeLookupIndex != -1 )
            {
                this.m_FakeCash.RemoveAt( fakeLookupIndex );
            }

            var matchNumberList = new List<ScratchCardNumber>();

            // The template is hidden so it never shows in the grid; only its clones are activated.
            this.m_Content.MatchNumberTemplate.gameObject.SetActive( false );

            for ( int i = 0; i < m_TotalNumbersCount; i++ )
            {
                var number = Object.Instantiate( m_Content.MatchNumberTemplate );
                number.transform.SetParent( m_Content.MatchNumbersContainer.transform, false );
                number.gameObject.SetActive( true );
                matchNumberList.Add( number );
            }

            // The single value h is passed to all three GetWinnerVO calls, along with the same
            // prize value.
            var h = m_FakeNumbers.RemoveAtRandom();
            for ( int i = 0; i < m_MatchingNumbersCount; i++ )
            {
                var data = GetWinnerVO( h, lastMatchingNumber );
                var number = matchNumberList.RemoveAtRandom();
                number.Data = data;
                // Dictionary.Add throws on a repeated key, so every VO must be a distinct object.
                // Only the winning cells go into m_MatchNumbers, which ShowMatch highlights.
                m_MatchNumbersLookup.Add( data, number );
                m_MatchNumbers.Add( number );
            }

            for ( int i = 0; i < m_MatchingNumbersCount; i++ )
            {
                var data = this.GetFillerVO( true );
                var number = matchNumberList.RemoveAtRandom();
                number.Data = data;
                this.m_MatchNumbersLookup.Add( data, number );
            }
        }

        private void CheckForScratches(Vector2 pos)
        {
            // The hit test uses Input.mousePosition and the canvas camera, and the break stops at
            // the first newly scratched cell, so one update counts at most one cell.
            foreach ( var match in this.m_MatchNumbersLookup )
            {
                if ( !match.Key.IsScratched && RectTransformUtility.RectangleContainsScreenPoint( match.Value.rectTransform, Input.mousePosition, m_Canvas.worldCamera ) )
                {
                    match.Key.IsScratched = true;

                    if ( this.m_MatchNumbers.Contains( match.Value ) )
                    {
                        ++this.m_MatchesRevealed;
                    }

                    // Each cell is counted once through IsScratched, so this condition can hold
                    // only on the sixth scratch.
                    if ( ++this.m_Scratched >= m_ScratchedTotal && !this.m_IsRevealed )
                    {
                        var seq = DOTween.Sequence();

                        seq.Append( this.RevealScratchableSurface() );
                        seq.Append( m_Content.ShowMatch(m_MatchNumbers) );
                        seq.AppendInterval(2f);
                        seq.AppendCallback(ShowRewardModal);
                    }

                    break;
                }
            }
        }

        protected override void ApplyTheme()
        {
            base.ApplyTheme();

            m_Content.TitleTxt.fontSharedMaterial = m_Content.TitleLabelMaterial;
            m_Content.MatchNumberTemplate.PrizeValueLabelMaterialCash = m_Content.PrizeValueLabelMaterialCash;
            m_Content.MatchNumberTemplate.PrizeValueLabelMaterialTokens = m_Content.PrizeValueLabelMaterialTokens;
            m_Content.MatchNumberTemplate.PrizeTypeLabelMaterial = m_Content.PrizeTypeLabelMaterial;
        }
    }
}
