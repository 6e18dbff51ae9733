/*
 * Drives a dialogue window. SentenceInit stores the lines and starts the first one, and Update
 * reveals it one character at a time and advances on mouse release. The object destroys itself
 * after the last line, and a click during a reveal shows the whole line at once. When SetButton
 * supplies a confirm callback, the window instead waits at the last line for the confirm or cancel
 * button. Those button handlers run their callback and then destroy the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
    private EndCallback endCallback;
    private EndCallback confirmCallback;
    private EndCallback cancelCallback;
    public delegate void EndCallback();
    public string[] sentences;
    [SerializeField]
    private Text uiText;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Image characterImage;
    [SerializeField]
    private Image nameBG;
    [SerializeField]
    private Button confirmButton;
    [SerializeField]
    private Button cancelButton;

    private int currentSentenceNum;

    private string currentSentence = string.Empty;
    private float timeUntilDisplay;
    private float timeBeganDisplay = 1;

    [SerializeField, Range(0.001f, 0.3f)]
    private float intervalForCharDisplay = 0.05f;

    /// <summary>
    /// -1 differs from every real character count, so a redraw is forced after each new sentence.
    /// </summary>
    private int lastUpdateCharCount = -1;

    
    void Start() 
    {

    }

    void Update() 
    {
        if (IsDisplayComplete())
        {
            // The buttons appear only when a confirm callback is set, and only once the last
            // sentence is fully shown.
            if (confirmCallback != null && !confirmButton.gameObject.activeSelf && IsDisplayEnd())
            {
                confirmButton.gameObject.SetActive(true);
                cancelButton.gameObject.SetActive(true);
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (!IsDisplayEnd())
                {
                    SetNextSentence();
                }
                else
                {
                    EndProcess();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Zeroing the duration makes the fraction below divide by zero, giving +Infinity,
            // which Clamp01 turns into 1. The whole sentence therefore shows this frame.
            timeUntilDisplay = 0;
        }
        // Example: 10 characters at 0.05 s each take 0.5 s. At 0.2 s in, the fraction is 0.4 and 4
        // characters show.
        int displayCharCount = (int)(Mathf.Clamp01((Time.time - timeBeganDisplay) / timeUntilDisplay) * currentSentence.Length);
        if (displayCharCount != lastUpdateCharCount)
        {
            uiText.text = currentSentence.Substring(0, displayCharCount);
            lastUpdateCharCount = displayCharCount;
        }
    }

    public void SentenceInit(params string[] s)
    {
        nameBG.gameObject.SetActive(false);
        characterImage.gameObject.SetActive(false);
        this.sentences = s;
        SetNextSentence();
    }

    public void SentenceInit(string characterName, string imagePass, string[] s)
    {
        nameBG.gameObject.SetActive(true);

        nameText.text = characterName;
        // An empty path hides the portrait; any other path is loaded as a Sprite from Resources.
        if (imagePass != string.Empty)
        {
            characterImage.sprite = Resources.Load<Sprite>(imagePass);
            characterImage.gameObject.SetActive(true);

        }
        else
        {
            characterImage.gameObject.SetActive(false);
        }
        this.sentences = s;
        SetNextSentence();
    }

    public void SetCallback(EndCallback endCallback)
    {
        this.endCallback = endCallback;
    }

    public void SetButton(EndCallback confirmCallBack, EndCallback cancelCallBack)
    {
        confirmCallback = confirmCallBack;
        cancelCallback = cancelCallBack;
    }

    private void SetNextSentence()
    {
        // currentSentenceNum is never reset, so a second SentenceInit continues from where the
        // previous one stopped.
        currentSentence = sentences[currentSentenceNum];
        timeUntilDisplay = currentSentence.Length * intervalForCharDisplay;
        timeBeganDisplay = Time.time;
        currentSentenceNum++;
        lastUpdateCharCount = -1;
    }

    public void ConfirmClick()
    {
        // Update shows the buttons only when confirmCallback is set.
        confirmCallback();
        Destroy(gameObject);
    }

    public void CancelClick()
    {
        if (cancelCallback != null)
        {
            cancelCallback();
        }
        Destroy(gameObject);
    }

    private void EndProcess()
    {
        // With a confirm callback set, clicks after the last line do nothing, and only the buttons
        // close the window.
        if (confirmCallback != null) return;
        if (endCallback != null)
        {
            endCallback();
        }
        Destroy(gameObject);
    }

    private bool IsDisplayComplete()
    {
        return Time.time > timeBeganDisplay + timeUntilDisplay;
    }

    public bool IsDisplayEnd()
    {
        return currentSentenceNum >= sentences.Length;
    }
}
