/*
 * A UI prize target that shows a prize's value and type in paired text fields and reports a cup
 * position just above itself. Awake records the label container's local position and sibling
 * index. ResetLabel uses them to put the container back under this object after it has been moved
 * elsewhere.
 */
using System;
using Altetia.Core;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DRAVAVAN.Lotto.Game.PowerBall
{
    public class BallTarget : KMonoBehaviour
    {
        [Header("RectTransforms")]
        public RectTransform LabelContainer;

        [Header("Images")]
        public Image BallTargetImage;
        public Image BallTargetGlow;

        [Header("TextMeshPros")]
        public TextMeshProUGUI PrizeValueText;
        public TextMeshProUGUI PrizeValueOverlayText;
        public TextMeshProUGUI PrizeTypeText;
        public TextMeshProUGUI PrizeTypeOverlayText;

        RectTransform m_RectTransform;
        Vector3 m_OriginalLabelPosition;
        int m_OriginalSiblingIndex;
        PrizeDataVO m_Data;

        Vector2 m_CupPositionOffset = new Vector2(0f, 20f);
        
        
        public PrizeDataVO Data
        {
            get { return m_Data; }
            // Setting Data refreshes the labels at once, so the value must be non-null whenever
            // the text fields are assigned.
            set { m_Data = value; UpdateLabels();  }
        }

        public RectTransform rectTransform
        {
            get
            {
                // Looked up once and cached; Unity's null check also covers a destroyed component.
                if (m_RectTransform == null)
                {
                    m_RectTransform = GetComponent<RectTransform>();
                }

                return m_RectTransform;
            }
        }

        public Vector2 CupPosition
        {
            get
            {
                // The cup point sits 20 units above the target in its parent's local space. For
                // example, a localPosition of (100, -40) gives (100, -20).
                return new Vector2(rectTransform.localPosition.x + m_CupPositionOffset.x, rectTransform.localPosition.y + m_CupPositionOffset.y);
            }
        }

        public void ResetLabel()
        {
			// Order matters here. The sibling index applies to the new parent, and localPosition
			// is set last because SetParent keeps the world position and changes the local one.
			LabelContainer.transform.SetParent(transform);
			LabelContainer.transform.SetSiblingIndex (m_OriginalSiblingIndex);
            LabelContainer.localPosition = m_OriginalLabelPosition;
        }

        private void UpdateLabels()
        {
            if (PrizeValueText != null)
            {
                // Only the main field is null-checked; the overlay field is assumed to be assigned
                // whenever the main one is.
                PrizeValueText.text = PrizeValueOverlayText.text = m_Data.GetValueString();
            }

            if (PrizeTypeText != null)
            {
                // The type string is lowercased before display.
                PrizeTypeText.text = PrizeTypeOverlayText.text = m_Data.GetTypeString().ToLower();
            }
        }

        public override void Awake()
        {
            base.Awake();
            // Captured in Awake, so ResetLabel restores the layout as it stood at startup.
            m_OriginalLabelPosition = LabelContainer.localPosition;
			m_OriginalSiblingIndex = LabelContainer.transform.GetSiblingIndex ();
        }
    }
}
