/*
 * A two-page yearbook of citizens, each spread holding picturesPerPage entries on the left and as
 * many on the right. Start computes the last spread index from the citizen count. Every page
 * change goes through the PageIndex setter, which destroys the current entries and rebuilds the
 * spread from the matching slice of the citizen list. RefreshDisplay also shows only the arrow
 * buttons that lead to an existing spread and writes a one-based page indicator.
 */
using TMPro;
using System.Linq;

using UI;
using UnityEngine;

public class YearbookScreen : View
{
    [SerializeField]
    private CitizenYearbookEntry citizenEntryTemplate;
    [SerializeField]
    private RectTransform leftPageContainer;
    [SerializeField]
    private RectTransform rightPageContainer;
    [SerializeField]
    private TextMeshProUGUI pageIndicator;
    [SerializeField]
    private UButton leftArrowButton;
    [SerializeField]
    private UButton rightArrowButton;
    [SerializeField]
    private int picturesPerPage = 5;

    private int pageIndex;
    private int maxPageIndex;

    public int PageIndex
    {
        get { return pageIndex; }
        // The setter does not clamp; page bounds are kept only by RefreshDisplay hiding the arrows
        // at the first and last spread.
        set
        {
            pageIndex = value;
            ClearPages();
            RefreshDisplay();
        }
    }


    public void Start()
    {
        // The last spread holds the last citizen: 25 citizens at 10 per spread gives 2, i.e. indices
        // 0 to 2, and 20 gives 1; with none, the one spread is index 0.
        maxPageIndex = System.Math.Max(0, (int)System.Math.Ceiling((float)Manager<CitizenManager>.Instance.AllCitizens.Length / (picturesPerPage * 2)) - 1);

        ClearPages();
        RefreshDisplay();
    }



    public void ClearPages()
    {
        // Unity defers Destroy to the end of the frame, so the loop sees a stable childCount and
        // removes every old entry.
        for (int i = 0; i < leftPageContainer.transform.childCount; i++)
        {
            Destroy(leftPageContainer.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < rightPageContainer.transform.childCount; i++)
        {
            Destroy(rightPageContainer.transform.GetChild(i).gameObject);
        }
    }

    public void NextPage()
    {
        PageIndex++;
        PlayPageChangeSound();
    }

    public void PreviousPage()
    {
        PageIndex--;
        PlayPageChangeSound();
    }

    /// <summary>
    /// Uses the new index, since it runs after PageIndex changed; spreads past index 2 turn with no
    /// sound.
    /// </summary>
    private void PlayPageChangeSound()
    {
        if (PageIndex == 0)
        {
            Audio.AudioManager.Play(AudioTag.SFX_YearbookPage01);
        }
        else if (PageIndex == 1)
        {
            Audio.AudioManager.Play(AudioTag.SFX_YearbookPage02);
        }
        else if (PageIndex == 2)
        {
            Audio.AudioManager.Play(AudioTag.SFX_YearbookPage03);
        }
    }

    public void RefreshDisplay()
    {
        // With 5 pictures per page and pageIndex 2, the first 20 citizens are skipped and up to 10
        // are taken.
        int skipCount = pageIndex * picturesPerPage * 2;
        System.Collections.Generic.List<CitizenDefinition> picturesOnPage = Manager<CitizenManager>.Instance.AllCitizens.Skip(skipCount).Take(picturesPerPage * 2).ToList();

        for (int i = 0; i < picturesOnPage.Count; i++)
        {
            var entry = Instantiate(citizenEntryTemplate);
            entry.Citizen = picturesOnPage[i];
            // The first picturesPerPage entries of the slice go on the left page and the rest on
            // the right.
            entry.transform.SetParent(i < picturesPerPage ? leftPageContainer.transform : rightPageContainer.transform, false);
            entry.transform.localPosition = Vector3.zero;
        }

        leftArrowButton.gameObject.SetActive(pageIndex > 0);
        rightArrowButton.gameObject.SetActive(pageIndex < maxPageIndex);

        // Shown one-based, so the first of three spreads reads 1/3.
        pageIndicator.text = (pageIndex + 1) + "/" + (maxPageIndex + 1);
    }

    public override void Back()
    {
        base.Back();
        UIManager.ShowView(typeof(HomeScreen), ViewLayers.Main, null);
    }
}
