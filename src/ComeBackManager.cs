/*
 * Persists one instance across scenes and schedules a local reminder notification, with a delay
 * value of 3600, whenever the app is paused; all pending notifications are cancelled when it
 * resumes. While training is in progress the message names the current monster; otherwise it
 * invites the player to look for a new egg.
 */
using UnityEngine;

public class ComeBackManager : MonoBehaviour
{
    private void Awake()
    {
        ComeBackManager[] managers = FindObjectsOfType<ComeBackManager>();
        if (managers.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            UniLocalNotification.Initialize();
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (SavableSingleton<SaveData>.Instance.isTraining)
            {
                string mName = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name;
                UniLocalNotification.Register(3600, mName + "ちゃんが寂しがってますよ！", "ポケファーム");
            }
            else
            {
                UniLocalNotification.Register(3600, "さぁ、新しいタマゴを探しに行きましょ！", "ポケファーム");
            }
        }
        else
        {
            UniLocalNotification.CancelAll();
        }
    }
}
