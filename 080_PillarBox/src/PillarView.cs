using Tizen.TV.FLUX;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace PillarBox
{
  /// <summary>
  /// PillarView
  /// </summary>
  public class PillarView : FluxView
  {
    /// <summary>
    /// generate a pillar view.
    /// </summary>
    public PillarView() : base()
    {
    }

    /// <summary>
    /// Set the pillar view as Default.
    /// </summary>
    public void SetDefaultPillarView()
    {
      // Full Size
      WidthResizePolicy = ResizePolicyType.FillToParent;
      HeightResizePolicy = ResizePolicyType.FillToParent;

      // Anchored top-left at unit position 0,0, so any position or size set by a launch request is
      // undone.
      ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
      PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
      UnitPosition = new UnitPosition(0, 0);
      PositionUsesPivotPoint = true;
    }
  }
}
