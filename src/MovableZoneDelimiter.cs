/*
 * Empty marker; MovableZone reads the BoxCollider on its GameObject as movement bounds.
 */
using UnityEngine;

public class MovableZoneDelimiter : MonoBehaviour {


}
