/*
 * Base for components that choose a quality category. QualityManager calls Init from its Start.
 */
using UnityEngine;

public abstract class QualitySelector : ComponentMonoBehaviour {
    public abstract void Init ();
}
