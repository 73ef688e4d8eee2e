using UnityEngine;

/// <summary>
/// Sets the render queue every frame, so a change to Z takes effect right away and overrides other
/// code that changes the queue.
/// </summary>
public class MaterialOrder : MonoBehaviour {
    public Material material;
    public int Z;

    MeshRenderer mr;

	// Use this for initialization
    void Start () {
        mr = GetComponent<MeshRenderer>();
        if(mr!=null)
        {
            // Reading mr.material gives this renderer its own material instance, so the queue
            // change does not touch other objects that share the asset.
            material = mr.material;
        }

	}

    // The instance made from mr.material belongs to this object and goes with it.
    void OnDestroy () {
        if(mr!=null)
        {
            Destroy(material);
        }
    }
	
	// Update is called once per frame
    void Update () {
        if(material!=null)
        {
            material.renderQueue = Z;
        }
    }
}
