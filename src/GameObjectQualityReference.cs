/*
 * Supplies the quality-reference base class with its GameObject references, keyed by category and
 * read from a serialized dictionary, plus a default reference. References builds its dictionary on
 * the first read and returns that cached copy from then on. Edits made to serializedReferences
 * after that first read are not seen.
 */
using System;
using System.Collections.Generic;
using Inspector;
using UnityEngine;

[Serializable]
public class GameObjectQualityReference : UQualityReference<GameObject> {
    [SerializeField]
    GameObjectRef defaultReference;
    [SerializeField]
    private GameObjectQualityRefDictionary serializedReferences = new GameObjectQualityRefDictionary ();

    protected override UWeakReference<GameObject> DefaultReference { get { return defaultReference; } }
    protected override Dictionary<QualityManager.Category,UWeakReference<GameObject>> References {
        get {
            // Built lazily on the first read and not built again, even if the serialized data
            // changes later.
            if (references == null) {
                references = new Dictionary<QualityManager.Category, UWeakReference<GameObject>> ();

                foreach (var category in serializedReferences) {
                    references.Add (category.Key, category.Value);
                }
            }
            return references;
        }
    }

    [Serializable]
    private class GameObjectQualityRefDictionary : UDictionary<QualityManager.Category, GameObjectRef> {

    }
}
