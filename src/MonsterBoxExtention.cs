/*
 * Adds 5 to the monster box capacity and takes 10 crystals at once, then shows a message window
 * whose callback refreshes the box screens and closes the buy panel. If IsMonsterAmountOver is
 * set, the callback also clears it, hides the monsters panel background and calls End on a new
 * MonsterBoxManager; the save happens only inside that callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterBoxExtention
{
    public void Extension()
    {
        SavableSingleton<SaveData>.Instance.heroData.boxAmount += 5;
        SavableSingleton<SaveData>.Instance.crystal -= 10;

        WindowControl.Instance.ShowWindow(
            () =>
            {
                ButtonTapManager.Instance.MonsterBoxExtensionButton();
                ButtonTapManager.Instance.IkuseizumiListTap();
                IkuseiUIManager.Instance.MonsterBoxView.BuyBoxPanel.SetActive(false);
                if (SavableSingleton<SaveData>.Instance.successData.IsMonsterAmountOver)
                {
                    SavableSingleton<SaveData>.Instance.successData.IsMonsterAmountOver = false;
                    IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelBG.SetActive(false);
                    new MonsterBoxManager().End();
                }
                SavableSingleton<SaveData>.Instance.Save();
            },
            new string[] { "モンスターBOXを拡張しました。" });
    }
}
