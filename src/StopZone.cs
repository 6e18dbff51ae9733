/*
 * On hero collision, pauses input and shows a fixed message until its callback clears the panel
 * flag.
 */
using UnityEngine;

public class StopZone : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Hero")
        {
            Hero.s_hero.touchPoint.OpenSomeThingPanel();
            WindowControl.Instance.ShowWindow(Callback , new string[] { "せっかく街にきたんだ。何かしてから帰ろう...。" });
        }
    }

    public void Callback ()
    {
        TamagoCanvas.isSomeThingPanelOpen = false;
    }
}
