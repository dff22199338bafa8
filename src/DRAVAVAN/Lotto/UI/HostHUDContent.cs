/*
 * Holds inspector-assigned references to the host HUD's controller elements and build-number text
 * mesh, read by a controller once the prefab loads.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Host hud content.
  /// </summary>
  public class HostHUDContent : BaseLottoTK2DContent
  {
    [SerializeField]
    public HostControllerElement    HostController;		  // HostControllerElement

    [SerializeField]
    public DisclaimerControllerElement    DisclaimerController;		  // DisclaimerControllerElement

    [SerializeField]
    public tk2dTextMesh     BuildNumberLbl;
  }
}
