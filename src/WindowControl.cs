/*
 * Eagerly created singleton that opens dialogue windows. It loads the Window prefab once and
 * parents each copy under the scene object named Canvas. It then hands the sentences and callbacks
 * to that copy's TextController. Only the latest window is kept, so SetButton must follow a Show
 * call and always targets that window.
 */
using UnityEngine;

public class WindowControl
{
    private GameObject windowPrefab;
    private static GameObject canvas;
    private static WindowControl instance = new WindowControl();
    private GameObject window;
    public static WindowControl Instance
    {
        get
        {
            // Unity's null check also fails for a destroyed Canvas, so the object is looked up
            // again after the old one is destroyed.
            if (!canvas)
            {
                canvas = GameObject.Find("Canvas");
            }
            return instance; 
        }
    }

    private WindowControl()
    {
        windowPrefab = (GameObject)Resources.Load("Prefabs/Window");
    }

    public GameObject GetWindow()
    {
        return window;
    }

    public void SetButton(TextController.EndCallback confirmCallback, TextController.EndCallback cancelCallback)
    {
        window.GetComponent<TextController>().SetButton(confirmCallback, cancelCallback);
    }

    public void ShowWindow(TextController.EndCallback endCallback, params string[]sentences)
    {
        window = MonoBehaviour.Instantiate(windowPrefab);
        // Passing false keeps the prefab's local layout instead of its world position.
        window.transform.SetParent(canvas.transform,false);
        window.GetComponent<TextController>().SentenceInit(sentences);
        if (endCallback != null)
        {
            window.GetComponent<TextController>().SetCallback(endCallback);
        }
    }

    public void ShowWindowAndCharacter(TextController.EndCallback endCallback, string characterName, string imagePass, params string[] sentences)
    {
        // Plays a system sound effect before opening the window.
        SoundManager.Instance.PlaySystemSE(2);
        window = MonoBehaviour.Instantiate(windowPrefab);
        window.transform.SetParent(canvas.transform, false);
        window.GetComponent<TextController>().SentenceInit(characterName, imagePass, sentences);
        if (endCallback != null)
        {
            window.GetComponent<TextController>().SetCallback(endCallback);
        }
    }

}
