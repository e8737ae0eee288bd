/*
 * An update prompt: Show fills the header and body text and stores a version string, and each of
 * the three buttons raises OnUpdateDialogResult with its choice and that version.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpdateDialog : BaseDialog
{
    [SerializeField] Text headerText;
    [SerializeField] Text contentText;
    [SerializeField] Button skipButton;
    [SerializeField] Button laterButton;
    [SerializeField] Button updateButton;

    /// <summary>
    /// It starts with an empty delegate, so the button handlers can invoke it even with no
    /// subscribers.
    /// </summary>
    public event Action<UpdateDialogResult, string> OnUpdateDialogResult = delegate { };

    string version = "1.0.0";

    private void Awake()
    {
        skipButton.onClick.AddListener(OnSkipButtonClicked);
        laterButton.onClick.AddListener(OnLaterButtonClicked);
        updateButton.onClick.AddListener(OnUpdateButtonClicked);
    }

    public void Show(string version, string header, string content)
    {
        base.Show(null);
        headerText.text = header;
        contentText.text = MakeBreakLines(content);
      

        this.version = version;

    }

    void OnSkipButtonClicked()
    {
        OnUpdateDialogResult(UpdateDialogResult.SKIP, version);
    }
    void OnLaterButtonClicked()
    {
        OnUpdateDialogResult(UpdateDialogResult.LATER, version);
    }

    public static string MakeBreakLines(string content)
    {

        // Splits at each period and joins with newlines, which drops the periods: "Fixes. New
        // levels." becomes "Fixes", then " New levels", then a trailing newline.
        string[] words = content.Split('.');

        string sentences = string.Join("\n", words);
   
        return sentences; 
    }

    void OnUpdateButtonClicked()
    {
        OnUpdateDialogResult(UpdateDialogResult.UPDATE, version);
    }

}
