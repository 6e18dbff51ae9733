/*
 * Stores the event id in the save data's successData, then has the scene's LoadCanvas load the
 * Event scene, so the id is already set when that scene loads.
 */
using UnityEngine;

public class EventLoader : MonoBehaviour
{
    static EventLoader instance = new EventLoader();

    public static EventLoader Instance
    {
        get
        {
            return instance;
        }
    }

    public void EventLoad(int EventID)
    {
        SavableSingleton<SaveData>.Instance.successData.EventID = EventID;
        LoadCanvas loadCanvas = FindObjectOfType<LoadCanvas>();
        loadCanvas.SceneLoad("Event");
    }
}
