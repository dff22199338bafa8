using Altetia.AssetManagement;

namespace DRAVAVAN.Lotto.UI
{
  /// <summary>
  /// Host hud controller.
  /// </summary>
  public class HostHUDController : BaseLottoTK2DController
  {
    private HostHUDContent    m_Content;

    /// <summary>
    /// Initializes a new instance of the <see cref="HostHUDController"/> class.
    /// </summary>
    public HostHUDController()
      : base( "TK2D HOST", "HostHUD_KProc.prefab",
              new string[] { "LibraryCommonAssets" } )
    {
    }

    /// <summary>
    /// Inits after prefab load complete.
    /// on completion of prefab.
    /// </summary>
    public override void InitAfterPrefabLoadComplete()
    {
      base.InitAfterPrefabLoadComplete();

      // Grab content from prefab.
      m_Content = GetContent<HostHUDContent>();

      // The build number shows on the HUD at all times.
      m_Content.BuildNumberLbl.text = "Build: " + AppContent.Instance.BuildNumber;
    }

    /// <summary>
    /// Plays the in.
    /// </summary>
    protected override void PlayIn()
    {
      // Depth must be set up before base.PlayIn shows the HUD.
      m_Content.HostController.InitDepthSetup();

      base.PlayIn();
    }
  }
}
