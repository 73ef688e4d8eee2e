/*
 * An empty subclass of Manager<AssetDebugManager> that adds no members of its own.
 */
using TMPro;

using UI;

using UnityEngine;

public class AssetDebugManager : Manager<AssetDebugManager>
{
}
