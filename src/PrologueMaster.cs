/*
 * Runs the prologue scene. It plays the background music, shows the name-entry panel on request,
 * and saves the typed name before moving to the Tamago scene. Update keeps the confirm button
 * disabled while the input is empty, so the button cannot be pressed without a name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrologueMaster : MonoBehaviour
{
    [SerializeField]
    GameObject namePanel;
    [SerializeField]
    InputField nameInputField;
    [SerializeField]
    Button nameButton;


    void Start()
    {
        SoundManager.Instance.PlayBGM(1);

    }
    private void Update()
    {
        //テキストボックスが空白ならボタンを押せなくする
        if (nameInputField.text != string.Empty)
        {
            // Only an exactly empty string disables the button; a name made only of spaces counts
            // as entered.
            nameButton.interactable = true;
        }
        else
        {
            nameButton.interactable = false;
        }
    }

    /// <summary>
    /// 名前入力パネルの表示
    /// </summary>
    public void OpenNamePanel()
    {
        SoundManager.Instance.PlaySystemSE(0);
        namePanel.SetActive(true);
    }

    /// <summary>
    /// タマゴ選択画面に移行
    /// </summary>
    public void TranditionTamagoScene()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // The name is saved before the scene loads, so it is stored even if the app closes during
        // the transition.
        SavableSingleton<SaveData>.Instance.userName = nameInputField.text;
        SavableSingleton<SaveData>.Instance.Save();
        SceneManager.LoadScene("Tamago");

    }
}
