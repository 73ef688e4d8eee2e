/*
 * Holds off activating the tutorial until a ShopIngamePrompt view closes, then activates it after
 * a 0.1 second delay; once hasShownShop is set, later Activate calls go straight to the base.
 * While active, a left click starts the action and the step finishes when the character is
 * InJanice or IsTutorialComplete.
 */
using UnityEngine;
using System.Collections;
using UI;

public class TutorialJaniceIsland : Tutorial {

    bool hasShownShop = false;

    protected override void Activate(){
        if(hasShownShop)
            base.Activate();
        else
            UIManager.OnClosedView += OnClosedView;
    }

    private void OnClosedView(IView screen, IViewInfo viewInfo){
        if (screen.GetType() == typeof(ShopIngamePrompt)) {
            hasShownShop = true;
            // Unsubscribing before starting the coroutine means a later shop close cannot start a
            // second delayed activation.
            UIManager.OnClosedView -= OnClosedView;
            StartCoroutine(DelayBeforeActivate());
        }
    }

    void OnDestroy(){
        UIManager.OnClosedView -= OnClosedView;
    }

    IEnumerator DelayBeforeActivate() {
        yield return new WaitForSeconds(0.1f);
        base.Activate();
    }

    protected override void OnActiveUpdate(){
        if(Input.GetMouseButtonDown(0))
            OnActionStarted();
        if (MainCharacter.Instance.InJanice || MainCharacter.Instance.IsTutorialComplete)
            OnJaniceEntered();
    }

    protected override void OnObjectiveIslandLanded(){}

    void OnJaniceEntered(){
        OnActionFinished();
    }
}
