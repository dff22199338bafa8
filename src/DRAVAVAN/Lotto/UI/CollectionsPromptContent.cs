/*
 * Holds the inspector-assigned references for the collections prompt: three state containers, the
 * modal and shine transforms, labels, buttons, per-item elements and sprites.
 * CollectionsPromptController reads all of them after the prefab loads.
 */
namespace DRAVAVAN.Lotto.UI
{
  using UnityEngine;
  using Altetia.TK2D.Interaction;

  public class CollectionsPromptContent : BaseLottoTK2DContent
  {
    #region FIELDS
    #region GameObjects
    [Header("GameObjects")]
    [SerializeField] public GameObject CollectGO;
    [SerializeField] public GameObject NotCollectedGO;
    [SerializeField] public GameObject CollectedGO;
    #endregion
    #region Transforms
    [Header("Transforms")]
    [SerializeField] public Transform ModalTransform;
    [SerializeField] public Transform ShineTransform;
    #endregion
    #region TextMeshPros
    [Header("TextMeshPros")]
    [SerializeField] public TMPro.TextMeshPro ThemeTitleLbl;
    [SerializeField] public TMPro.TextMeshPro ChestLbl;
    [SerializeField] public TMPro.TextMeshPro NotCollectedAwardAmountLbl;
    [SerializeField] public TMPro.TextMeshPro CollectAwardAmountLbl;
    #endregion
    #region Buttons
    [Header("Buttons")]
    [SerializeField] public BaseLottoBlastButton CloseBtn;
    [SerializeField] public BaseLottoBlastButton LeftArrowBtn;
    [SerializeField] public BaseLottoBlastButton RightArrowBtn;
    #endregion
    #region Elements
    [Header("Elements")]
    [SerializeField] public CollectionsPromptItemElement[] ItemElements;
    #endregion
    #region Misc
    [Header("Misc")]
    [SerializeField] public InteractiveObject Blocker;
    [SerializeField] public InteractiveObject TapToCollectBtn;
    [SerializeField] public tk2dBaseSprite BlockerSprite;
    [SerializeField] public tk2dBaseSprite ThemeCollectionsBG;
    [SerializeField] public tk2dBaseSprite CollectGlow;
    #endregion
    #endregion
  }
}
