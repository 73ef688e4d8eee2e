/*
 * Component whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{

	void Start ()
    {
	    
	}
	
	void Update () 
    {
	
	}
}
