/*
 * Loads the privacy text over HTTP with WWW and falls back to the bundled offline text asset on
 * any error. The text is converted to plain text with TermsOfUsePrompt's helpers, trimmed, split
 * into pieces, and each piece becomes a copy of the text block template. The loading wrapper is
 * then hidden and the scroller and close button are shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UI;
using TMPro;
using UnityEngine;

public class PrivacyPolicyPrompt : View
{
    private const string SERVER_URL = "http://www.publisher.example/legal/priv_tou.html";

    [SerializeField]
    private GameObject closeButton;

    [SerializeField]
    private GameObject loadingWrapper;

    [SerializeField]
    private GameObject scrollerWrapper;

    [SerializeField]
    Transform textContent;

    [SerializeField]
    TextMeshProUGUI textBlockTemplate;

    [SerializeField]
    TextAsset offlineTerms;

    private string urlParam = "#textBox_priv_a"; 

    IEnumerator Start()
    {
        WWW www = new WWW(SERVER_URL + urlParam);
        yield return www;

        if (www.error == null)
        {
            ShowFormatedHTML(www.text);
        }
        else
        {
            Debug.Log("No internet connection, load offline terms of use");
            ShowFormatedHTML(offlineTerms.text);
        }

        loadingWrapper.SetActive(false);
        scrollerWrapper.SetActive(true);
        closeButton.SetActive(true);
    }

    void ShowFormatedHTML(String html)
    {
        String formated = TermsOfUsePrompt.GetPlainTextFromHtml(html);
        // Each of these two cuts drops everything up to the next newline plus one more character.
        // If no newline is found, IndexOf returns -1, so only the first character is dropped.
        formated = formated.Substring(formated.IndexOf("\n") + 2);
        formated = formated.Substring(formated.IndexOf("\n") + 2);
        // Keeps only the text before the terms-of-use section marker; if the marker is absent,
        // IndexOf returns -1 and Substring throws.
        formated = formated.Substring(0, formated.IndexOf(TermsOfUsePrompt.TermsOfUseSectionStart));
        String subText = formated.Substring(0, formated.Length);

        // Clears blocks from any earlier call. Unity's Destroy is deferred to the end of the
        // frame, so the child count does not shrink during the loop.
        for(int i = 0; i < textContent.childCount; i++)
        {
            Destroy(textContent.GetChild(i).gameObject);
        }

        List<string> spliced = TermsOfUsePrompt.SpliceParagraphs(subText, 12500);

        for (int i = 0; i < spliced.Count; i++)
        {
            TextMeshProUGUI block = Instantiate(textBlockTemplate);
            block.gameObject.transform.SetParent(textContent, false);
            block.text = spliced[i];
        }
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
