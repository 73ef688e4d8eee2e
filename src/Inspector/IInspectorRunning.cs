/*
 * Contract for objects that draw extra GUI in a header and a footer.
 */
namespace Inspector
{
    public interface IInspectorRunning
    {
        void OnHeaderGUI();
        void OnFooterGUI();
    }
}
