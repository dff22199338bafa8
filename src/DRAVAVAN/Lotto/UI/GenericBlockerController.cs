/*
 * Reference-counts blocker requests: the first ShowBlocker turns the blocker on, and it turns off
 * only once every show has a matching HideBlocker. For example, show, show, hide leaves it visible
 * with a count of 1, and the next hide turns it off. Extra hides clamp the count at 0. ShowBlocker
 * needs the prefab loaded first, because it uses m_Content without a check.
 */
using UnityEngine;

using Altetia.AssetManagement;

namespace DRAVAVAN.Lotto.UI
{
    public class GenericBlockerController : BaseLottoTK2DController
    {
        #region member variables

        private int m_ShowRequests;
        private GenericBlockerContent m_Content;

        #endregion

        #region constructor

        public GenericBlockerController()
            : base("TK2D BLOCKER", "GenericBlocker_KProc.prefab")
        { }

        #endregion

        #region data methods

        public override void InitAfterPrefabLoadComplete()
        {
			base.InitAfterPrefabLoadComplete();

            m_Content = GetContent<GenericBlockerContent>();
			m_Content.BlockerGO.SetActive(false);

			m_ShowRequests = 0;
        }

        public void ShowBlocker()
        {
			Debug.Log("SHOWING BLOCKER " + m_ShowRequests);
			m_ShowRequests ++;
			if(m_ShowRequests > 1)
			{
				return;
			}

            m_Content.BlockerGO.SetActive(true);
        }

        public void HideBlocker()
        {
			Debug.Log("HIDING BLOCKER " + m_ShowRequests);
			m_ShowRequests --;
			if (m_ShowRequests <= 0)
			{
				m_ShowRequests = 0;
			}
			else
			{
				return;
			}

			if (m_Content != null && m_Content.BlockerGO != null)
			{
				m_Content.BlockerGO.SetActive(false);
			}
        }

        #endregion
    }
}
