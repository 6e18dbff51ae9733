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

// ButtonTapManager imports these two namespaces but uses no type from them; C# needs a namespace
// to hold a type before `using` can name it. Note: the namespace Scene is visible to every
// assembly that references this one, where a plain `Scene` then means it, not
// UnityEngine.SceneManagement.Scene (put such `using` lines inside a namespace declaration).
namespace Scene
{
    internal static class SceneNamespace { }
}

namespace GrblMsg
{
    internal static class GrblMsgNamespace { }
}
