/*
 * When pressed, finds the scene's LoadCanvas and asks it to load the Tamago scene.
 */
using UnityEngine;

public class DubugButton : MonoBehaviour
{
    public void PressButton()
    {
        LoadCanvas loader = GameObject.FindObjectOfType<LoadCanvas>();
        loader.SceneLoad("Tamago");
    }
}
