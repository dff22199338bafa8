/*
 * Swaps between two images to show an on/off state, keeping one enabled and the other disabled. It
 * points the Button's target graphic at the visible image, so colour transitions tint what is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.Controls
{
    public class LottoImageSwapUGUIButton : BaseLottoUGUIButton
    {
        // Serialized Fields
        [SerializeField] Image ActiveImage;
        [SerializeField] Image InactiveImage;

        // Private Fields
        private bool m_IsActive;
        private Button m_Button;

        public bool IsActive { get { return m_IsActive; } }

        public override void Awake()
        {
            base.Awake();
            m_Button = GetComponent<Button>();
        }

        public void SetActive(bool active)
        {
            m_IsActive = active;
            ActiveImage.enabled = m_IsActive;
            InactiveImage.enabled = !m_IsActive;

            // m_Button is set only in Awake, so earlier calls, or an object with no Button, still
            // swap the images but leave the target graphic unchanged.
            if (m_Button != null)
            {
                m_Button.targetGraphic = m_IsActive ? ActiveImage : InactiveImage;
            }
        }
    }
}
