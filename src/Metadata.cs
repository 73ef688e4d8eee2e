/*
 * Hidden component that holds named ScriptableObjects on a GameObject, such as the ObjectID entry.
 */
using UnityEngine;
using Inspector;

[AddComponentMenu("")]
[ExecuteInEditMode]
public class Metadata : MonoBehaviour
{
    [SerializeField]
    private MetaDictionary data;

    public MetaDictionary Data
    {
        get
        {
            // Created on first access so callers never get null.
            if (data == null)
                data = new MetaDictionary();

            return data;
        }
    }

    [System.Serializable]
    public class MetaDictionary : UDictionary<string, ScriptableObject> { }

    public void OnEnable()
    {
        hideFlags = HideFlags.HideInInspector;
    }

    /// <summary>
    /// Adds the component when absent, so every call leaves one on the object, hidden from the
    /// inspector.
    /// </summary>
    public static Metadata GetComponent(GameObject go)
    {
        Metadata meta = go.GetComponent<Metadata>();
        if (meta == null)
            meta = go.AddComponent<Metadata>();

        // Always set
        meta.hideFlags = HideFlags.HideInInspector;

        return meta;
    }
}
