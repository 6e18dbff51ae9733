/*
 * On hero collision, pauses hero input and opens the map-selection panel through its Init.
 */
using UnityEngine;

public class MoveFloor : MonoBehaviour
{
    //主人公と接触
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Hero")
        {
            Hero.s_hero.touchPoint.OpenSomeThingPanel();
            TamagoCanvas.s_TamagoCanvas.selectMapPanel.Init();
        }
    }

}
