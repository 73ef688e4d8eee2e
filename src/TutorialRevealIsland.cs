using UnityEngine;
using System.Collections;

/// <summary>
/// Toggle script to show one island and hide another.
/// Used for logic such as showing islands within the onboarding tutorials.
/// </summary>
public class TutorialRevealIsland : MonoBehaviour 
{
    //Array containing gameobjects and one gameobject that will be revealed and hidden once you have been landed.
    [SerializeField] private GameObject[] islandsToReveal;
    [SerializeField] private GameObject[] islandsToHide;

    /// <summary>
    /// Whole seconds only; zero still waits for the next frame.
    /// </summary>
    [SerializeField] private int secondsToHideAndReveal;

    SpawnerIsland island;

    void Awake() 
    {
        // Requires a SpawnerIsland on this GameObject, or Awake fails.
        island = GetComponent<SpawnerIsland>();
        island.OnLanding += HideAndReveal;
    }

    void OnDestroy(){
        island.OnLanding -= HideAndReveal;
    }

    public void HideAndReveal(bool rewindOnLanding) 
    {
        // Landings that will rewind change nothing, so failed attempts never reveal or hide
        // islands.
        if (!rewindOnLanding)
            StartCoroutine(HideAndRevealAsync());
    }

    IEnumerator HideAndRevealAsync()
    {
        yield return new WaitForSeconds(secondsToHideAndReveal);
        // Reveal runs before Hide, so an object in both arrays ends up hidden.
        Reveal();
        Hide();
    }

    //Loops trough the all the gameobjects contained within the islandsToReveal array and Revealing them.
    public void Reveal() {
        for (int i = 0; i < islandsToReveal.Length; i++)
            islandsToReveal[i].SetActive(true);
    }

    //Loops trough the all the gameobjects contained within the islandsToHide array and Hiding them.
    public void Hide() {

        for (int i = 0; i < islandsToHide.Length; i++)
            islandsToHide[i].SetActive(false);
    }
}
