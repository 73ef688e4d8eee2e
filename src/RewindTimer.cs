/*
 * Each frame, writes the time left in the animator's current base-layer state into a text field.
 */
using UnityEngine;
using TMPro;

public class RewindTimer : MonoBehaviour
{
    [SerializeField]
    private Animator rewindAnim = null;

    [SerializeField]
    private TextMeshProUGUI timerText = null;

   
	void Update ()
    {
        AnimatorStateInfo stateInfo = rewindAnim.GetCurrentAnimatorStateInfo(0);
 
        // Keeps only the fraction of the current loop. For example, 2.3 becomes 0.3, so a 4-second
        // state shows 2.8 seconds left.
        float normalizedTime = (stateInfo.normalizedTime % 1);

        float stateTime = stateInfo.length - normalizedTime * stateInfo.length;

       double wholeSeconds = System.Math.Truncate(stateTime);

        int hundredths = (int)((stateTime - wholeSeconds) * 100);

       

        timerText.text = "00:00:0" + wholeSeconds + ":" + hundredths;
    }
}
