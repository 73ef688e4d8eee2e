using UnityEngine;
using UI;
using CameraSystem;
using Inspector;
using Social;
using Social.Advertisement;
using UnityEngine.UI;

/// <summary>
/// Holds the sponsor icon shown on a shop tile.
/// </summary>
public class SponsorDisplay : MonoBehaviour
{
   [Inspect][SerializeField]
   public RawImage icon;
}
