/*
 * A component that exposes a RawImage for showing a sponsor icon.
 */
using UnityEngine;
using UI;
using Inspector;
using Social;
using UnityEngine.UI;

public class SponsorDisplay : MonoBehaviour
{
   [Inspect][SerializeField]
   public RawImage icon;
}
