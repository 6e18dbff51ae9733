/*
 * Shows a one-time introductory message the first time a given screen is played, tracked by a
 * per-screen entry in the saved first-play list.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstPlayWindow : MonoBehaviour
{
    [SerializeField]
    private int saveNumber;
    [SerializeField, Multiline]
    private string[] firstMessage;

    // Start is called before the first frame update
    void Start()
    {
        // saveNumber indexes firstPlayNumberList. A value of 0 means not yet seen, so the message
        // opens; any other value removes this object.
        if(SavableSingleton<SaveData>.Instance.tamagoData.firstPlayNumberList[saveNumber] == 0)
        {
            Hero.s_hero.touchPoint.OpenSomeThingPanel();
            WindowControl.Instance.ShowWindowAndCharacter(Callback, "ミーナ", "Assistant/01", firstMessage);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void Callback()
    {
        // Marks the entry as seen and saves at once so the message never repeats, then clears the
        // static panel-open flag.
        SavableSingleton<SaveData>.Instance.tamagoData.firstPlayNumberList[saveNumber] = 1;
        SavableSingleton<SaveData>.Instance.Save();
        TamagoCanvas.isSomeThingPanelOpen = false;
    }
}
