using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
public class Particle2D : MonoBehaviour
{
    //  March 7, 2018: This script is added to the required particle to set their sorting layer.
    //                  Note that  this sorting layer cannot be changed directly for particle
    //                  effects since they are not renderers. They have renderer components which
    //                  can be directly changed. This class achieves that.
    void Start()
    {
        // Runs once at Start. The "Modal" layer must exist among the project's sorting layers.
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerID = SortingLayer.NameToID("Modal");
    }
}
