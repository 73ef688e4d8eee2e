/// <summary>
/// Shows ScoreManager.CurrentCash on Awake, then redraws it on each OnCurrentCashChanged until the
/// object is destroyed.
/// </summary>
public sealed class CurrentCashDisplay : QuantityDisplay
{
    protected override void Register()
    {
        ScoreManager.OnCurrentCashChanged += OnQuantityChanged;
        Display(ScoreManager.CurrentCash);
    }

    protected override void Unregister()
    {
        ScoreManager.OnCurrentCashChanged -= OnQuantityChanged;
    }
}
