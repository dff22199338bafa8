/*
 * Slides a free-spins panel up into view, rolls a chip total up to each new value within about
 * three seconds, and moves the text away on hide. Initialize must run first: it creates the update
 * handle and records the show and hide positions, leaving the panel two units lower and inactive.
 * Hide lifts the text, then raises OnTextAnimOutComplete and moves the text down to the hide
 * position before deactivating the panel.
 */
using Altetia.DelayedExecution;
using DG.Tweening;
using Altetia.Core;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    public class LottoFreeSpinsPanel : KMonoBehaviour
    {
        private const int ROLLUP_SPEED = 300;
        private const float MAX_ROLLUP_LENGTH = 3f;

        [SerializeField]
        public Transform TextAnim;

        [SerializeField]
        public TMPro.TextMeshPro FreeSpinsLbl;

        [SerializeField]
        private TMPro.TextMeshPro RunningTotalLbl;

        public event EventHandler OnTextAnimOutComplete;

        private Vector3 m_ShowPosition;
        private Vector3 m_HidePosition;

        private int m_Target;
        private int m_Current;
        /// <summary>
        /// Chips added per second while rolling up.
        /// </summary>
        private int m_RollupSpeed;

        private UpdateHandle m_UpdateHandle = null;

        public void Initialize()
        {
            if( m_UpdateHandle == null )
            {
                m_UpdateHandle = UpdateHandle.Create("Lotto Free Spins Panel " + name);
            }

            m_ShowPosition = transform.position;
            m_HidePosition = m_ShowPosition;
            m_HidePosition.y -= 2f;

            transform.position = m_HidePosition;

            gameObject.SetActive(false);
        }

        public void Hide()
        {
            Vector3 endPos = TextAnim.localPosition;
            endPos.y += 1.2f;

            TextAnim.DOLocalMove( endPos, 1.0f ).SetEase( Ease.OutBack ).OnComplete( OnAnimateOut );
        }

        private void OnAnimateOut()
        {
            OnTextAnimOutComplete.Dispatch(this);
            TextAnim.DOMove( m_HidePosition, 0.4f ).SetEase( Ease.InBack ).OnComplete( OnCompleteHide );
        }

        private void OnCompleteHide()
        {
            if( gameObject != null )
            {
                // Returns the text to its local origin so the next Show starts from the same
                // place.
                TextAnim.localPosition = new Vector3( 0f, 0f, TextAnim.localPosition.z );
                gameObject.SetActive( false );
            }
        }

        public void Show()
        {
            TextAnim.localPosition = new Vector3( 0f, 0f, TextAnim.localPosition.z );
            gameObject.SetActive( true );
            transform.DOMove( m_ShowPosition, 0.4f ).SetEase( Ease.OutBack ).SetDelay( 0.4f );
        }

        public void SetRunningTotal( int _total )
        {
            m_Target = _total;
            var dif = (float)m_Target - m_Current;
            // Keeps the default 300 per second unless that would take over three seconds: a rise
            // of 600 takes 2 s at 300, while a rise of 3000 gets ceil(3000/3) = 1000 per second
            // and takes 3 s.
            m_RollupSpeed = (dif / ROLLUP_SPEED) > MAX_ROLLUP_LENGTH ? Mathf.CeilToInt( dif / MAX_ROLLUP_LENGTH ) : ROLLUP_SPEED;
            // Removing before adding keeps a single subscription when the total changes
            // mid-rollup.
            m_UpdateHandle.OnUpdate -= HandleOnUpdateChips;
            m_UpdateHandle.OnUpdate += HandleOnUpdateChips;
        }

        private void HandleOnUpdateChips(System.Object _sender, EventArgs _args)
        {
            m_Current += (int)( m_RollupSpeed * Time.deltaTime );
            // A lower target is passed on the first frame, so a decrease snaps straight down.
            if( m_Current >= m_Target )
            {
                m_Current = m_Target;
                m_UpdateHandle.OnUpdate -= HandleOnUpdateChips;
            }
            RunningTotalLbl.text = m_Current.ToString("N0") + " CHIPS";
        }

        protected override void DisposeSelf()
        {
            OnTextAnimOutComplete = null;
            if ( m_UpdateHandle != null )
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }
            transform.DOKill();
            base.DisposeSelf();
        }
    }
}
