/*
 * Registers itself on Awake as the app-wide disclaimer controller and keeps at most one of two
 * disclaimers visible, since each toggle hides the other first. The Apple disclaimer appears only
 * on iPhone builds. SetDepth and RestoreDepth share m_PreviousDepth, so RestoreDepth with no
 * earlier SetDepth returns to the depth from Awake.
 */
using UnityEngine;
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
    public class DisclaimerControllerElement : Altetia.Core.KMonoBehaviour
    {
        public GameObject AppleDisclaimerGO;
        public GameObject SpinWheelDisclaimerGO;
        float m_PreviousDepth;

        public override void Awake()
        {
            base.Awake();
            AppContent.Instance.DisclaimerController = this;
            m_PreviousDepth = transform.position.z;
            // Both start hidden, so nothing shows until a toggle call.
            AppleDisclaimerGO.SetActive(false);
            SpinWheelDisclaimerGO.SetActive(false);
        }

        /// <summary>
        /// Calling SetDepth twice before RestoreDepth stores the first moved depth, so RestoreDepth
        /// returns there rather than to the original.
        /// </summary>
        public void SetDepth(Vector3 _pos)
        {
            Vector3 tempPos = new Vector3();
            tempPos = transform.position;
            // Moves 9 units toward the camera from the given z, so pos.z = 20 gives 11.
            // m_PreviousDepth keeps the depth it had, so RestoreDepth returns there.
            m_PreviousDepth  = tempPos.z;
            tempPos.z = _pos.z - 9.0f;
            transform.position = tempPos;
        }
        public void RestoreDepth()
        {
            Vector3 tempPos = new Vector3();
            tempPos = transform.position;
            tempPos.z = m_PreviousDepth;
            transform.position = tempPos;
        }

        public void ToggleAppleDisclaimer(bool _IsActive)
        {
            SpinWheelDisclaimerGO.SetActive(false);
            // On any other platform a request to show still hides it.
            if(Application.platform == RuntimePlatform.IPhonePlayer)
                AppleDisclaimerGO.SetActive(_IsActive);
            else
                AppleDisclaimerGO.SetActive(false);
        }

        public void ToggleSpinWheelDisclaimer(bool _IsActive)
        {
            AppleDisclaimerGO.SetActive(false);
            SpinWheelDisclaimerGO.SetActive(_IsActive);
            
        }
            


        
    }//end DisclaimerControllerElement
}
