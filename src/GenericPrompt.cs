using TMPro;
using UI;
using UnityEngine;

/// <summary>
/// Prompt that shows one of a few canned messages, whose texts TextManager holds.
/// </summary>
public class GenericPrompt : View
{
    public enum CannedMessage
    {
        QUIT_GAME,
        UNAVAILABLE_CONTENT
    }

    /// <summary>
    /// The message a prompt is shown with.
    /// </summary>
    private class MessageInfo : IViewInfo
    {
        public CannedMessage message;
    }

    [SerializeField]
    private TextMeshProUGUI titleText;

    [SerializeField]
    private TextMeshProUGUI descriptionText;

    [SerializeField]
    private TextMeshProUGUI confirmText;

    /// <summary>
    /// Only the quit message has something to confirm; the others only close.
    /// </summary>
    [SerializeField]
    private GameObject confirmButton;

    /// <summary>
    /// Shows the message in a prompt over the current screen.
    /// </summary>
    public static void Pop(CannedMessage message)
    {
        UIManager.ShowView<GenericPrompt>(ViewLayers.Prompt, new MessageInfo { message = message });
    }

    public override void Init(IViewInfo viewInfo)
    {
        base.Init(viewInfo);
        TextManager texts = Manager<TextManager>.Instance;
        bool quit = ((MessageInfo)viewInfo).message == CannedMessage.QUIT_GAME;
        titleText.text = quit ? texts.quitGameTitle : texts.unavailableContentTitle;
        descriptionText.text = quit ? texts.quitGameDesc : texts.unavailableContentDesc;
        confirmText.text = texts.quitGameButton;
        confirmButton.SetActive(quit);
    }

    /// <summary>
    /// The confirm button: quits the game.
    /// </summary>
    public void Confirm()
    {
        Application.Quit();
    }

    /// <summary>
    /// The close button.
    /// </summary>
    public void Close()
    {
        UIManager.CloseView(this);
    }

    public override void Back()
    {
        base.Back();
        Close();
    }
}
