/// <summary>
/// Shows and hides the player status panel and fills it from SaveData. Disp activates the panel and
/// then refreshes every text, so the values are read again from SaveData each time it opens; Close
/// only deactivates the panel. The training levels for each stat come from a TrainingLevelManager
/// that is created on the first refresh and reused afterwards.
/// </summary>
public class PlayerStatusManager
{
    private TrainingLevelManager trainingLevelManager;

    public PlayerStatusManager()
    {

    }
    public void Disp()
    {
        IkuseiUIManager.Instance.PlayerStatusView.gameObject.SetActive(true);

        // The refresh runs after activation, so each opening shows the current save values.
        DispUpdate();
    }

    public void Close()
    {
        // 扉を閉じる
        IkuseiUIManager.Instance.PlayerStatusView.gameObject.SetActive(false);

    }

    private void DispUpdate()
    {
        // インスタンスの生成
        if (trainingLevelManager == null)
        {
            trainingLevelManager = new TrainingLevelManager();
        }

        // プレイヤーの名前
        IkuseiUIManager.Instance.PlayerStatusView.PlayerNameText.text = SavableSingleton<SaveData>.Instance.userName;

        // 育生レベル
        IkuseiUIManager.Instance.PlayerStatusView.HpLvText.text = "体力育生Lv" + ":" + trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.体力).ToString();
        // Each TRAINING.TYPE value is cast to int to ask for that stat's training level, giving
        // text such as 筋力育成Lv:3.
        IkuseiUIManager.Instance.PlayerStatusView.AtkLvText.text = "筋力育成Lv" + ":" + trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.筋力).ToString();
        IkuseiUIManager.Instance.PlayerStatusView.DifLvText.text = "守備育成Lv" + ":" + trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.守備).ToString();
        IkuseiUIManager.Instance.PlayerStatusView.SpeedLvText.text = "素早さ育成Lv" +":" + trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.素早さ).ToString();
        IkuseiUIManager.Instance.PlayerStatusView.WisLvText.text = "賢さ育成Lv" + ":" + trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.賢さ).ToString();
        IkuseiUIManager.Instance.PlayerStatusView.AccLvText.text = "命中率育成Lv" + ":" + trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.命中率).ToString();
        IkuseiUIManager.Instance.PlayerStatusView.EvaLvText.text = "回避率育成Lv"+ ":" + trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.回避率).ToString();

        // プレイヤーのレベル
        IkuseiUIManager.Instance.PlayerStatusView.PlayerLvText.text =
            "Lv" + ":" + SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel().ToString();

        // クリスタルの所持数
        IkuseiUIManager.Instance.PlayerStatusView.CrystalText.text = "x " + SavableSingleton<SaveData>.Instance.crystal.ToString();

        // チケットの所持数
        IkuseiUIManager.Instance.PlayerStatusView.TicketText.text = "x " + SavableSingleton<SaveData>.Instance.pvpTicket.ToString();
    }
}
