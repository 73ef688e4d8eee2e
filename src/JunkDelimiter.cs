/*
 * Gives each child decoration spawner an id made of the given GUID, a dash and its child index,
 * such as "g-0" or "g-1".
 */
using UnityEngine;

[ExecuteInEditMode]
public class JunkDelimiter : MonoBehaviour
{
    public Vector2 size = new Vector2(20.0f, 12.0f);

    public void SetGuid(string guid)
    {
        SpawnerDecoration[] decorations = this.GetComponentsInChildren<SpawnerDecoration>();

        for (int i = 0; i < decorations.Length; i++)
        {
            decorations[i].StartWithGUID(guid + "-" + i);
        }
    }

}
