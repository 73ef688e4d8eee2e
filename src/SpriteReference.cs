/*
 * Gives the generic UWeakReference a concrete Sprite form that Unity can serialize.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteReference : UWeakReference<Sprite> {

}
