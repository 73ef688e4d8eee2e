// Stand-in for Advanced Inspector's ComponentMonoBehaviour: a sub-component held by another MonoBehaviour, its Owner.
using UnityEngine;

/// <summary>
/// Global, not in namespace Inspector: files that do not import Inspector derive from it.
/// A sub-component lives on a GameObject but belongs to the MonoBehaviour that holds it in a field.
/// </summary>
public abstract class ComponentMonoBehaviour : MonoBehaviour
{
    [SerializeField] MonoBehaviour m_Owner;

    /// <summary>The MonoBehaviour that holds this sub-component; it is copied with the component.</summary>
    public MonoBehaviour Owner { get { return m_Owner; } set { m_Owner = value; } }

    /// <summary>Returns a copy of this component, on the same GameObject and with the same Owner.</summary>
    public ComponentMonoBehaviour Instantiate()
    {
        return ComponentCopy.Duplicate(this);
    }
}
