using UnityEngine;

/// <summary>
/// On the Monster prefab of the battle scene: the sprite that shows the monster, which
/// BattleManager sets and DamagePer blinks.
/// </summary>
public class BattleMonster : MonoBehaviour
{
    public SpriteRenderer sp;
}
