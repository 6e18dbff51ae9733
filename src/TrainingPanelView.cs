/*
 * Exposes the training panel's start button, error, up, down and description texts, and a content
 * GameObject through read-write properties. Every field is serialized and private, set in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingPanelView : MonoBehaviour
{
    [SerializeField]
    Button startButton;

    [SerializeField]
    Text errorText;

    [SerializeField]
    Text upText;

    [SerializeField]
    Text downText;

    [SerializeField]
    Text descriptionText;

    /// <summary>
    /// rectContent is a plain GameObject, so callers reach any layout or scrolling component on it
    /// through GetComponent.
    /// </summary>
    [SerializeField]
    GameObject rectContent;

    public Button StartButton { get => startButton; set => startButton = value; }
    public Text ErrorText { get => errorText; set => errorText = value; }
    public Text UpText { get => upText; set => upText = value; }
    public Text DownText { get => downText; set => downText = value; }
    public Text DescriptionText { get => descriptionText; set => descriptionText = value; }
    public GameObject RectContent { get => rectContent; set => rectContent = value; }
}
