/// <summary>
/// 育成画面のメニューボタン。ButtonTapManager.MenuButton に int で渡される。
/// </summary>
public enum ButtonType
{
    トレーニング,
    ショップ,
    アイテム,
    大会,
    休養,
    外出,
}

