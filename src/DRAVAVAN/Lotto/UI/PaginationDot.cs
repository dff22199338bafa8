/*
 * Marks one page by showing either its Active or its Inactive child object, starting as inactive
 * in Awake.
 */
using UnityEngine;
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
    public class PaginationDot : KMonoBehaviour
    {
        // SerializedFields
        [SerializeField] public GameObject Active;
        [SerializeField] public GameObject Inactive;

        // Private Fields
        private bool m_IsActive;

        public override void Awake()
        {
            base.Awake();
            IsActive = false;
        }

        public bool IsActive
        {
            get {return m_IsActive;}
            // Shows exactly one of the two objects; both must be assigned, or this throws.
            set {
                m_IsActive = value;
                Active.SetActive(m_IsActive);
                Inactive.SetActive(!m_IsActive);
            }
        }
    }
}
