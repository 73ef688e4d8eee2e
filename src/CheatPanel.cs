/*
 * At Start, fills the cheat panel with one CheatContent row per cheat from the CheatManager
 * instance, placing each prefab copy under the cheatContent container.
 */
using UnityEngine;

public class CheatPanel : MonoBehaviour
{
    public GameObject cheatContentPrefab;
    public GameObject cheatContent;

    [Cheat("Toggle Cheat Panel", KeyCode.C,KeyCode.LeftAlt)]
    public static void ToggleCheatPanel()
    {

    }

    public void Start()
    {
        var cheats = Manager<CheatManager>.Instance.GetCheats();

        foreach (var cheat in cheats)
        {
            CheatContent content = Instantiate(cheatContentPrefab).GetComponent<CheatContent>();
            // Passing false keeps the prefab's local position, rotation and scale rather than its
            // world ones.
            content.transform.SetParent(cheatContent.transform,false);
            content.Init(cheat);
        }
    }
}
