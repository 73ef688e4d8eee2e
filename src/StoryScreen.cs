/*
 * Comic-strip story screen. The CurrentPage setter keeps exactly the matching page active. Start
 * shows page 0, records in the profile that the story was seen, and plays the story music and
 * first-page sound. Next advances, stops the previous page sound, plays the second-page sound on
 * page 1, and calls End once past the last page. End shows ScreenToGo and then sets the next
 * destination to MenuScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Audio;
using UI;
using UnityEngine;

public class StoryScreen : View
{
    public static string STORY_SAVE = "story-saved";
    private static Type screenToGo;

    public static Type ScreenToGo
    {
        get
        {
            if (screenToGo == null)
            {
                // With nothing set, the first End goes to HomeScreen.
                return typeof(HomeScreen);
            }
            return screenToGo; }
        set { screenToGo = value; }
    }

    private AudioObject currentPageAudio;

    private int currentPage;

    public int CurrentPage
    {
        get { return currentPage; }
        set
        {
            currentPage = value;
            // An index past the end deactivates every page. Example: with 3 pages, setting 3 hides
            // all of them just before Next calls End.
            for (int i = 0; i < storyPages.Count; i++)
            {
                storyPages[i].SetActive(i == currentPage);
            }
        }
    }

    [SerializeField]
    private List<GameObject> storyPages = new List<GameObject>();

    private void Start()
    {
        CurrentPage = 0;
        // Written on Start, so SponsorBillboardPrompt routes to HomeScreen after later loads even
        // if the story was not finished.
        Preference.ActiveProfile.SetValue(STORY_SAVE, true);

        AudioManager.Play(AudioTag.MUSIC_ComicStrip, true);
        currentPageAudio = AudioManager.Play(AudioTag.SFX_ComicStripPage01);
    }

    public void End()
    {
        UIManager.ShowView(ScreenToGo, ViewLayers.Main);
        // Only the backing field changes, so later runs of the story end on MenuScreen unless
        // ScreenToGo is set again.
        screenToGo = typeof(MenuScreen);
    }

    public void Next()
    {
        CurrentPage++;
        if (currentPageAudio != null)
        {
            currentPageAudio.Stop();
        }
        if (CurrentPage == 1)
        {
            currentPageAudio = AudioManager.Play(AudioTag.SFX_ComicStripPage02);
        }
        if (CurrentPage >= storyPages.Count)
        {
            End();
        }
    }

    public override void Back()
    {
        base.Back();
    }
}
