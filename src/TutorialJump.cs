using UnityEngine;
using UI;

/// <summary>
/// Jump tutorial step to lead players in the right direction. 
/// Starts when the character has jumped and finishes once the player has landed on the objective island.
/// </summary>
public class TutorialJump : Tutorial
{               
	protected override void Activate() 
    {
        base.Activate();
        // Closes any pause menu so it does not cover the first step.
        UIManager.CloseAllViewOfType<PauseMenuPrompt>();
        
        //Subscribing the main character when it jumps to on jump
        MainCharacter.Instance.OnJumping += OnJump;

        // Clearing the quantity of every item used throughout the tutorials.
        Manager<InventoryManager>.Instance.GetItem(EItem.MAGNET).Quantity = 0;
        // Every item starts at zero, so later steps that add one leave the player with exactly
        // what they are given.
        Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Quantity = 0;
        Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Quantity = 0;
        Manager<InventoryManager>.Instance.GetItem(EItem.REMOTE).Quantity = 0;
    }

    void OnDestroy(){
        MainCharacter.Instance.OnJumping -= OnJump;
    }

    void OnJump() 
    {
        OnActionStarted();
    }

    protected override void OnObjectiveIslandLanded() 
    {
        // Unsubscribed before finishing so a later jump does not restart this finished step.
        MainCharacter.Instance.OnJumping -= OnJump;
        OnActionFinished();
    }
}
