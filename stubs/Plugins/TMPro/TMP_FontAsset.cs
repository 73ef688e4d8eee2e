// Stand-in for TextMesh Pro's font asset: named by the game's font-weight table, no member used.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }
}
