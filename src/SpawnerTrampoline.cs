/*
 * Trampoline spawner whose Spawn matches the base one but also sets the instance's local scale to
 * one, overriding the prefab's own scale.
 */
using UnityEngine;

public class SpawnerTrampoline : Spawner
{
    public float impulsionForce = 0;

    protected override void Spawn()
    {
        this.instance = Instantiate(this.prefab);
        this.instance.transform.parent = this.transform;
        this.instance.transform.localScale = UnityEngine.Vector3.one;
        this.instance.transform.localPosition = Vector3.zero;
        this.instance.transform.localRotation = Quaternion.identity;
    }
}
