public sealed class ScoreDisplay : QuantityDisplay
{
    protected override void Register()
    {
        ScoreManager.OnScoreChanged += OnQuantityChanged;
        // Draws the current score now, since the event covers only later changes.
        Display(ScoreManager.Score);
    }

    protected override void Unregister()
    {
        ScoreManager.OnScoreChanged -= OnQuantityChanged;
    }
}
