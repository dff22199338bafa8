/*
 * Holds references to a blast button's container, tutorial positions and labels for other code to
 * drive, and shows or hides the whole button by toggling its game object.
 */
using UnityEngine;
using TMPro;

using Altetia.TK2D.Interaction;

namespace DRAVAVAN.Lotto.UI
{
  public class BlastButton : BaseLottoBlastButton
  {
    #region GameObjects
    [Header("GameObjects")]
    [SerializeField]
    public GameObject ObjContainer;
    #endregion

    #region Transforms
    [Header("Transforms")]
    [SerializeField]
    public Transform TutorialPosition;

    [SerializeField]
    public Transform PostTutorialPosition;
    #endregion

    #region TextMeshes
    [Header("TextMeshPros")]
    [SerializeField]
    public TextMeshPro AmountLbl;

    [SerializeField]
    public TextMeshPro BlastLbl;

    [SerializeField]
    public TextMeshPro HoldInstructionsLbl;
    #endregion

    #region Interface
    public void Hide()
    {
      // Deactivating the object also stops its components' updates until Show is called.
      gameObject.SetActive(false);
    }

    public void Show()
    {
      gameObject.SetActive(true);
    }
    #endregion
  }
}
