/// <summary>
/// Shows ScoreManager.GachaToken on Awake, then redraws it on each OnGachaTokenChanged until the
/// object is destroyed.
/// </summary>
public sealed class GachaTokenDisplay : QuantityDisplay
{
    protected override void Register()
    {
        ScoreManager.OnGachaTokenChanged += OnQuantityChanged;
        Display(ScoreManager.GachaToken);
    }

    protected override void Unregister()
    {
        ScoreManager.OnGachaTokenChanged -= OnQuantityChanged;
    }
}
