/*
 * Asks the platform wrapper for external-storage write permission and, if the named callback
 * reports true, shows the menu manager's start screen.
 */
using UI;

public class PermissionRequestPrompt : View
{
    public void OnConfirm()
    {
        RequestStoragePermission();
    }
    public void RequestStoragePermission()
    {
        MiscWrapper.HasAndroidPermissions(new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" }, gameObject.name,
            "StoragePermissionCallback");
    }
    /// <summary>
    /// Called by name on this GameObject; bool.Parse throws on text other than true or false, and
    /// false does nothing.
    /// </summary>
    private void StoragePermissionCallback(string response)
    {
        bool result = bool.Parse(response);
        if (result)
            UIManager.ShowView(Manager<MenuManager>.Instance.StartScreen, ViewLayers.Main);
    }
}
