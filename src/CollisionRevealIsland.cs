/*
 * When another 2D collider enters this object's trigger, activates every object in
 * islandsToReveal, deactivates every object in islandsToHide, then destroys its own GameObject.
 */
using UnityEngine;

public class CollisionRevealIsland : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] islandsToReveal;
    [SerializeField]
    private GameObject[] islandsToHide;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Reveal();

        Hide();

        Destroy(gameObject);
    }

    public void Reveal()
    {
        for (int i = 0; i < islandsToReveal.Length; ++i)
        {
            islandsToReveal[i].SetActive(true);
        }
    }

    public void Hide()
    {
        for (int i = 0; i < islandsToHide.Length; ++i)
        {
            islandsToHide[i].SetActive(false);
        }
    }
}
