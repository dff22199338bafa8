/*
 * Shows or hides a single highlight image to mark an on/off state. It also exposes the uGUI Button
 * on the same object, which Awake fetches after the base setup so callers can wire clicks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.Controls
{
    public class LottoImageEnableUGUIButton : BaseLottoUGUIButton
    {
        // Serialized Fields
        [SerializeField] Image ActiveImage;

        // Private Fields
        private bool m_IsActive;
        private Button m_Button;

        public bool IsActive { get { return m_IsActive; } }
        public Button Button { get { return m_Button; } }

        public override void Awake()
        {
            base.Awake();
            m_Button = GetComponent<Button>();
        }

        /// <summary>
        /// Stores the flag and mirrors it onto ActiveImage, which must be assigned in the inspector
        /// or this throws.
        /// </summary>
        public void SetActive(bool active)
        {
            m_IsActive = active;
            ActiveImage.enabled = m_IsActive;
        }
    }
}
