/*
 * Asks the player once for a review after at least 10 eggs have been obtained, using the shared
 * message window with yes and no buttons. Either answer sets reviewBoolInt to 1 and saves, so the
 * prompt does not come back. Yes also opens the review page, and both answers clear the static
 * panel-open flag. When the conditions are not met, the object removes itself.
 */
using UnityEngine;

public class ReviewWindow : MonoBehaviour
{
    [SerializeField, Multiline]
    string[] reviewMessage;

    // Start is called before the first frame update
    void Start()
    {
        if (SavableSingleton<SaveData>.Instance.tamagoData.reviewBoolInt == 0 && SavableSingleton<SaveData>.Instance.tamagoData.totalGotTamagoCount >= 10)
        {
            Hero.s_hero.touchPoint.OpenSomeThingPanel();
            // The callback is null because the answer is handled by the yes and no buttons set on
            // the next line.
            WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01", reviewMessage);
            WindowControl.Instance.SetButton(CallbackYes, CallbackNo);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void CallbackYes()
    {
        SavableSingleton<SaveData>.Instance.tamagoData.reviewBoolInt = 1;
        SavableSingleton<SaveData>.Instance.Save();
        TamagoCanvas.isSomeThingPanelOpen = false;
        Application.OpenURL("https://review.example/games/redirect_pokefarm.html");
    }

    public void CallbackNo()
    {
        SavableSingleton<SaveData>.Instance.tamagoData.reviewBoolInt = 1;
        SavableSingleton<SaveData>.Instance.Save();
        TamagoCanvas.isSomeThingPanelOpen = false;
    }
}
