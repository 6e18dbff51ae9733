/*
 * Exposes a name Text, an Image and a selectImage GameObject as public fields, which Unity
 * serializes without [SerializeField].
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterContentView : MonoBehaviour
{
    public Text nameText;
    public Image image;
    public GameObject selectImage;
}
