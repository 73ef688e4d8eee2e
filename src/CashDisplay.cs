/// <summary>
/// Shows ScoreManager.Cash on Awake, then redraws it on each OnCashChanged until the object is
/// destroyed.
/// </summary>
public sealed class CashDisplay : QuantityDisplay
{
    protected override void Register()
    {
        ScoreManager.OnCashChanged += OnQuantityChanged;
        Display(ScoreManager.Cash);
    }

    protected override void Unregister()
    {
        ScoreManager.OnCashChanged -= OnQuantityChanged;
    }
}
