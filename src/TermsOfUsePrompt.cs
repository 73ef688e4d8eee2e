/*
 * Downloads a legal HTML page, or uses a bundled text asset when the request reports an error, and
 * shows it as a column of plain-text blocks. Start runs as a coroutine. Once the request ends,
 * ShowFormatedHTML strips the markup with GetPlainTextFromHtml. It then drops everything before
 * the TermsOfUseSectionStart heading when that heading is present, and cuts the rest into
 * length-limited chunks with SpliceParagraphs. Each chunk fills a new copy of the text template.
 * Only after that are the loading indicator hidden and the scroller and close button shown.
 */
using TMPro;
using System.Collections.Generic;
using System.Collections;
using UI;
using UnityEngine;
using System.Text.RegularExpressions;

public class TermsOfUsePrompt : View
{
    const string SERVER_URL = "http://www.studio.example/legal/priv_tou.html";
    
    public static string TermsOfUseSectionStart = "What's new in these updated  Terms of Use?";

    [SerializeField]
    private GameObject closeButton;
    [SerializeField]
    private GameObject loadingWrapper;
    [SerializeField]
    private GameObject scrollerWrapper;
    [SerializeField]
    private TextMeshProUGUI textBlockTemplate;
    [SerializeField]
    private Transform textContent;
    [SerializeField]
    private TextAsset offlineTerms;

    private string urlParam = "#textBox_tou_a";

    private IEnumerator Start()
    {
        WWW www = new WWW(SERVER_URL + urlParam);

        // Yielding on the WWW object suspends the coroutine until the download finishes or fails;
        // a null error means the text is usable.
        yield return www;

        if(www.error == null)
        {
            ShowFormatedHTML(www.text);
        }
        else
        {
            Debug.Log("No internet connection, load offline terms of use");
            ShowFormatedHTML(offlineTerms.text);
        }

        // Runs on both branches, so the close button never appears before some text has been laid
        // out.
        loadingWrapper.SetActive(false);
        scrollerWrapper.SetActive(true);
        closeButton.SetActive(true);
    }
    

    private void ShowFormatedHTML(string html)
    {
        string formatedHTML = GetPlainTextFromHtml(html);
        int sectionStart = formatedHTML.IndexOf(TermsOfUseSectionStart);
        // IndexOf gives -1 when the heading is missing, and then the whole text is kept.
        if (sectionStart >= 0)
        {
            formatedHTML = formatedHTML.Substring(sectionStart);
        }
        
        string spaceSplittedHTML = formatedHTML.Substring(0, formatedHTML.Length);

        //Clear all text blocks
        for (int i = 0; i < textContent.childCount; i++)
        {
            // Unity defers Destroy to the end of the frame, so childCount does not shrink during
            // this loop and every old block is reached.
            Destroy(textContent.GetChild(i).gameObject);
        }
        
        List<string> splittedParagraphs = SpliceParagraphs(spaceSplittedHTML);
        
        //Create All text blocks
        for (int i = 0; i < splittedParagraphs.Count; i++)
        {
            TextMeshProUGUI paragraph = Instantiate(this.textBlockTemplate);
            // Passing false keeps the template's local values instead of its world position, so
            // the parent's layout places each block.
            paragraph.gameObject.transform.SetParent(textContent, false);
            paragraph.text = splittedParagraphs[i];
        }
    }

    

    /// <summary>
    /// Joins consecutive lines into chunks whose combined length stays within
    /// maxCharacterPerParagraph. Example with a limit of 10 and lines of 4, 5 and 3 characters:
    /// 4+5=9 fits and is merged, 9+3=12 does not, so the result is a 9-character chunk and a
    /// 3-character chunk. A single line longer than the limit still becomes a chunk of its own.
    /// </summary>
    public static List<string> SpliceParagraphs(string entry, int maxCharacterPerParagraph = 12500)
    {
        List<string> splittedParagraphs = new List<string>();

        int paragraphIndex = 0;
        string currentParagraph = string.Empty;
        string nextParagraph = string.Empty;

        // Each match is one line together with its leading newline (the first line has none), so
        // joining the matches gives back the original text. Singleline lets the dot cross
        // newlines, but the lazy quantifier and the lookahead stop each match before the next
        // newline.
        Regex words = new Regex(@"(\n|^).*?(?=\n|$)", RegexOptions.Singleline | RegexOptions.IgnoreCase);

        // Get paragraphs with a regex.
        MatchCollection paragraphs = words.Matches(entry);

        while (paragraphIndex < paragraphs.Count)
        {
            bool IsTextLengthExceedMaxCharLength = false;

            //Current paragraph is at index i
            currentParagraph = paragraphs[paragraphIndex].Value;

            //Next Paragraph Exist?
            if (paragraphIndex + 1 < paragraphs.Count)
            {
                //Get next paragraph
                nextParagraph = paragraphs[paragraphIndex + 1].Value;
            }
            else //No next paragraph, add current one
            {
                // Reached only when the chunk starts at the last line, which is then emitted
                // alone.
                splittedParagraphs.Add(currentParagraph);
                break;
            }

            //Stick more paragraphs until the next one would exceed the max character count
            while (!IsTextLengthExceedMaxCharLength)
            {
                //Next Paragraph Exist?
                if (paragraphIndex + 1 < paragraphs.Count)
                {
                    //Get next paragraph
                    nextParagraph = paragraphs[paragraphIndex + 1].Value;

                    //Check Total Character length only if we have more than 1 paragraph
                    if (currentParagraph.Length + nextParagraph.Length <= maxCharacterPerParagraph)
                    {
                        //Add next paragraph to the current one
                        currentParagraph += nextParagraph;
                    }
                    else
                    {
                        // The line that did not fit is not consumed; the increment below moves
                        // paragraphIndex onto it, so it starts the next chunk in the outer loop.
                        splittedParagraphs.Add(currentParagraph);
                        IsTextLengthExceedMaxCharLength = true;
                    }
                    
                }
                else
                {
                    splittedParagraphs.Add(currentParagraph);
                    IsTextLengthExceedMaxCharLength = true;
                }

                //Increase index
                paragraphIndex++;
            }
        }

        return splittedParagraphs;
    }

    public static string GetPlainTextFromHtml(string htmlString)
    {
        string htmlTagPattern = @"<.*?>";
        // Script and style blocks are removed before tags are stripped, because the tag pattern
        // only deletes the tags themselves and would leave their bodies behind as text.
        var regexCss = new Regex("(\\<script(.+?)\\</script\\>)|(\\<style(.+?)\\</style\\>)", RegexOptions.Singleline | RegexOptions.IgnoreCase);

        htmlString = regexCss.Replace(htmlString, string.Empty);

        htmlString = System.Text.RegularExpressions.Regex.Replace(htmlString, htmlTagPattern, string.Empty);
        // Multiline makes ^ and $ match at each line; since \s also matches line breaks, a run of
        // blank or whitespace-only lines is removed in one match.
        htmlString = System.Text.RegularExpressions.Regex.Replace(htmlString, @"^\s+$[\r\n]*", "", System.Text.RegularExpressions.RegexOptions.Multiline);
        // Non-breaking space entities are deleted outright, not turned into spaces.
        htmlString = htmlString.Replace("&nbsp;", string.Empty);
        htmlString = htmlString.Replace("\t", string.Empty);


        htmlString = htmlString.Replace("&rsquo;", "'");
        htmlString = htmlString.Replace("&lsquo;", "'");
        htmlString = htmlString.Replace("&ldquo;", "\"");
        htmlString = htmlString.Replace("&rdquo;", "\"");
        htmlString = htmlString.Replace("\u0080", string.Empty);
        htmlString = htmlString.Replace("\u0093", string.Empty);
        return htmlString;
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
