using UnityEngine;

public sealed class CitizenDisplay : QuantityDisplay
{
    protected override void Register()
    {
        ScoreManager.OnMaxCitizenChanged += OnQuantityChanged;
        ScoreManager.OnCitizenChanged += OnQuantityChanged;
        Display(ScoreManager.Citizen);
    }
    
    protected override void Unregister()
    {
        ScoreManager.OnMaxCitizenChanged -= OnQuantityChanged;
        ScoreManager.OnCitizenChanged -= OnQuantityChanged;
    }

    /// <summary>
    /// Redraws every frame, so the maximum shown stays current whatever events fire.
    /// </summary>
    private void Update()
    {
        Display(ScoreManager.Citizen);
    }
    /// <summary>
    /// Methods overrides the default display since citizen has a different output.
    /// </summary>
    /// <param name="citizenCount">current amount of citizen</param>
    protected override void Display(int citizenCount)
    {
        // The "#" format renders zero as an empty string, so zero is written out. For example, 0
        // with a max of 10 shows "0/10".
        string currenctCitizenDisplay = citizenCount == 0 ? "0" : citizenCount.ToString(displayFormat);
        quantityLabel.text = currenctCitizenDisplay + "/"  + ScoreManager.MaxCitizen;
    }
}
