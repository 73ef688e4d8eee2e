/*
 * Holds inspector-assigned text IDs for the quit-game dialog and the unavailable-content message,
 * for other code to read.
 */
using UnityEngine;
using Localization;

public class TextManager : Manager<TextManager>
{
   [SerializeField]public TextID quitGameDesc;
   [SerializeField]public TextID quitGameTitle;
   [SerializeField]public TextID quitGameButton;
   [SerializeField]public TextID unavailableContentDesc;
   [SerializeField]public TextID unavailableContentTitle;
}
