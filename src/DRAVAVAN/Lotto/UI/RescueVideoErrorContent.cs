using Altetia.TK2D.Interaction;
using TMPro;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Rescue video error content.
  /// </summary>
  public class RescueVideoErrorContent : BaseLottoTK2DContent
  {
    /// <summary>
    /// Slid one screen height on and off by the controller; the labels and buttons sit under this
    /// transform and move with it.
    /// </summary>
    [HeaderAttribute("Transforms")]
    [SerializeField]
    public Transform ModalTransform;		// Modal parent transform.

    [HeaderAttribute("TextMeshPros")]
    [SerializeField]
    public TextMeshPro YesBtnLbl;		    // Yes btn lbl TextMeshPro.

    [SerializeField]
    public TextMeshPro NoBtnLbl;			  // No btn lbl TextMeshPro.

    [SerializeField]
    public TextMeshPro HeaderLbl;			// Header lbl TextMeshPro.

    [SerializeField]
    public TextMeshPro BodyLbl;			  // Body lbl TextMeshPro.

    /// <summary>
    /// Shows the count-up from 0 to the offer, formatted with group separators.
    /// </summary>
    [SerializeField]
    public TextMeshPro AmountLbl;			// Amount lbl TextMeshPro.

    [HeaderAttribute("Buttons")]
    [SerializeField]
    public BaseLottoBlastButton SkipBtn;		// Skip btn BaseLottoBlastButton

    [SerializeField]
    public BaseLottoBlastButton VideoIconBtn;		// Video icon btn BaseLottoBlastButton

    [SerializeField]
    public BaseLottoBlastButton VideoBtn;		// Video btn BaseLottoBlastButton

    [HeaderAttribute("Misc")]
    [SerializeField]
    public InteractiveObject Blocker;		  // InteractiveObject

    /// <summary>
    /// Faded from alpha 0 to 0.85 on play-in and back to 0 on play-out.
    /// </summary>
    [SerializeField]
    public tk2dBaseSprite BlockerSprite;	// tk2dBaseSprite
  }
}
