/*
 * Builds a row or column of page dots cloned from a hidden template and highlights one of them.
 * BuildDots places the clones at equal spacing under DotHolder and shifts the holder so the row is
 * centred. SetActiveIndex then clears the previous highlight and sets the new one. Awake must run
 * before BuildDots so the list and spacing exist.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.UI
{
    public class PaginationIndicator : Altetia.Core.KMonoBehaviour
    {
        //Serialized Fields
        [SerializeField] public Transform MinBounds;
        [SerializeField] public Transform MaxBounds;
        [SerializeField] public Transform DotHolder;
        [SerializeField] public PaginationDot ReferenceDot;
        [SerializeField] public bool IsVertical;

        //Private Fields
        private float m_DotWidth;
        private List<PaginationDot> m_Dots;
        private PaginationDot m_ActiveDot;

        public override void Awake()
        {
            base.Awake();
            m_Dots = new List<PaginationDot>();
            m_DotWidth = 0.2f;
        }

        public override void Start()
        {
            base.Start();
            // Clones are re-enabled one by one in BuildDots, since each copy takes the template's
            // active state.
            ReferenceDot.gameObject.SetActive(false);
        }

        public void BuildDots(int _quantity)
        {
            int i;
            PaginationDot dot;
            // The spacing is dot width times 1.2. For 5 dots, 4 gaps × 0.24 = 0.96, so the holder
            // moves by -0.48 to centre dots spanning 0 to 0.96.
            float totalLength = (_quantity - 1) * m_DotWidth * 1.2f;
            Vector3 pos = Vector3.zero;

            // Each call appends to m_Dots without clearing it, so indices continue from earlier
            // builds.
            for (i = 0; i < _quantity; i++) {
                dot = Instantiate<PaginationDot>(ReferenceDot);
                dot.transform.parent = DotHolder;
                dot.gameObject.SetActive(true);

                if (IsVertical) {
                    pos.y = i * (m_DotWidth * 1.2f);
                } else {
                    pos.x = i * (m_DotWidth * 1.2f);
                }

                dot.transform.localPosition = pos;
                m_Dots.Add(dot);
            }

            if (IsVertical)
            {
                pos.y = -totalLength * 0.5f;
            }
            else
            {
                pos.x = -totalLength * 0.5f;
            }

            DotHolder.localPosition = pos;
        }

        public void SetActiveIndex(int _index)
        {
            if (m_ActiveDot != null) {
                m_ActiveDot.IsActive = false;
            }
            // _index must fall within the built dots, or the indexer throws after the old dot was
            // already cleared.
            m_ActiveDot = m_Dots[_index];
            m_ActiveDot.IsActive = true;
        }
    }
}
