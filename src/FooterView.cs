/*
 * Holds Inspector-assigned references to the footer's rest, go-out, item, shop and training
 * buttons and exposes each through a read-write property. It adds no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class FooterView : MonoBehaviour
{
    /// <summary>
    /// 休むボタン
    /// </summary>
    [SerializeField]
    Button restButton;

    /// <summary>
    /// おでかけボタン
    /// </summary>
    [SerializeField]
    Button goOutButton;

    /// <summary>
    /// Like the fields above, these stay unassigned until set in the Inspector or through their
    /// properties.
    /// </summary>
    [SerializeField]
    Button itemButton;
    [SerializeField]
    Button shopButton;

    [SerializeField]
    Button trainingButton;

    public Button RestButton { get => restButton; set => restButton = value; }
    public Button GoOutButton { get => goOutButton; set => goOutButton = value; }
    public Button ItemButton { get => itemButton; set => itemButton = value; }
    public Button ShopButton { get => shopButton; set => shopButton = value; }
    public Button TrainingButton { get => trainingButton; set => trainingButton = value; }
}
