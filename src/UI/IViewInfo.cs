namespace UI
{
    /// <summary>
    /// Data handed to a view when it is shown (UIManager.ShowView, IView.Init); each view defines
    /// its own.
    /// </summary>
    public interface IViewInfo
    {
    }
}
