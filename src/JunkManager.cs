/*
 * Loads every junk delimiter prefab under the junk resource path once, in Awake, and hands out a
 * random one whose size matches a requested size. The scene instance is found on first use of
 * Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class JunkManager : MonoBehaviour
{
    public const string JUNK_RESOURCE_PATH = "Generator/Modules/Junk";

    private static JunkManager instance = null;
    public static JunkManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (JunkManager)FindObjectOfType(typeof(JunkManager));
            }
            return instance;
        }
    }


    JunkDelimiter[] junkDelimiters;

    void Awake()
    {
        // Load the junk delimiters
        this.junkDelimiters = Resources.LoadAll<JunkDelimiter>(JunkManager.JUNK_RESOURCE_PATH);
    }

    public JunkDelimiter GetJunk(Vector2 size)
    {
        List<JunkDelimiter> result = new List<JunkDelimiter>();

        for(int i = 0; i < this.junkDelimiters.Length; i++)
        {
            // Sizes match on each axis within 0.01 either side, so a request of (20, 12) accepts
            // 19.995 but not 20.01. A null return means no prefab fits.
            if(this.junkDelimiters[i].size.x > size.x - 0.01f && this.junkDelimiters[i].size.x < size.x + 0.01f &&
               this.junkDelimiters[i].size.y > size.y - 0.01f && this.junkDelimiters[i].size.y < size.y + 0.01f)
            {
                result.Add(this.junkDelimiters[i]);
            }
        }

        if(result.Count == 0)
        {
            return null;
        }

        return result[UnityEngine.Random.Range(0, result.Count)];
    }

}
