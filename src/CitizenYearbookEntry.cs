using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One citizen picture on a yearbook page: greyed out, its name unknown, until the citizen is
/// collected.
/// </summary>
public class CitizenYearbookEntry : MonoBehaviour
{
    [SerializeField]
    private RawImage picture;
    [SerializeField]
    private TextMeshProUGUI nameText;

    public CitizenDefinition Citizen { get; set; }

    // The yearbook sets the citizen right after instantiating the entry, before this runs.
    private void Start()
    {
        CitizenManager citizens = Manager<CitizenManager>.Instance;
        // The citizens are listed in ECitizen order from the first after NONE.
        ECitizen citizen = (ECitizen)(System.Array.IndexOf(citizens.AllCitizens, Citizen) + 1);
        bool collected = citizens.IsCitizenCollected(citizen);

        picture.texture = Citizen.Picture;
        picture.color = collected ? Color.white : Manager<ColorManager>.Instance.greyedOut;
        nameText.text = collected ? citizen.ToString() : "?";
    }
}
