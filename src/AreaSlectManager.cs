/*
 * Polls taps every frame, shows the tapped area's name, enables the next button, and on that
 * button either loads the chosen event or opens the tournament panel. TapChecker supplies the
 * tapped name, with an empty string when nothing was tapped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AreaSlectManager : MonoBehaviour
{
    public List<GameObject> area = new List<GameObject>();
    [SerializeField]
    GameObject tournamentPanel;
    [SerializeField]
    Text text;
    [SerializeField]
    Button nextButton;

    TapChecker tapChecker = new TapChecker();

    private int loadEventId = 1;

    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.Find("FadeCanvas"))
        {
            Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
            fade.FadeOut(1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        TapAreaCheck(tapChecker.TapCheck());
    }

    /// <summary>
    /// Each of the six listed names sets loadEventId to 1. An empty name returns before the UI is
    /// touched. Any other non-empty name skips the switch but is still shown and still enables the
    /// button, keeping the earlier id.
    /// </summary>
    private void TapAreaCheck(string areaName)
    {
        switch (areaName)
        {
            case "闘技場":
                loadEventId = 1;
                break;
            case "城下町":
                loadEventId = 1;
                break;
            case "港町":
                loadEventId = 1;
                break;
            case "池":
                loadEventId = 1;
                break;
            case "山":
                loadEventId = 1;
                break;
            case "森":
                loadEventId = 1;
                break;
            case "":
                return;
        }

        text.text = areaName;
        nextButton.interactable = true;
    }

    public void NextTap()
    {
        // An id of 999 opens the tournament panel instead of loading an event scene.
        if(loadEventId == 999)
        {
            tournamentPanel.SetActive(true);
        }
        else
        {
            EventLoader.Instance.EventLoad(loadEventId);
        }
    }
}
