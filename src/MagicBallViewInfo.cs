using UnityEngine;
using UI;

/// <summary>
/// View Info for MagicBall
/// </summary>
public class MagicBallViewInfo : IViewInfo
{
  #region Fields
  #endregion
}
