using System.Collections.Generic;
using System.Linq;

using Inspector;

using UnityEngine;

using Random = UnityEngine.Random;

[System.Serializable,CreateAssetMenu]
public class AudioTagBank : ScriptableComponent
{
    [SerializeField]
    private List<AudioTag> audioTags = new List<AudioTag>();
    [System.NonSerialized] AudioTag lastSelection;

    public AudioTag GetRandomSelection(bool avoidLastSelection = true)
    {
        // Filtering out the last tag needs at least two distinct tags; with one, the whole bank is
        // used again.
        var selection = (avoidLastSelection)
            ? audioTags.Where(x => x != lastSelection).ToList()
            : audioTags;
        if (selection.Count == 0)
            selection = audioTags;

        // The int overload excludes the count, so the index is always valid for a non-empty list.
        var index = Random.Range(0, selection.Count);

        var randomTag = selection[index];

        lastSelection = randomTag;
        return randomTag;
    }
}
