/*
 * Shows the configured msg text when the hero collides, pausing hero input until the window's
 * callback clears the panel flag.
 */
using UnityEngine;

namespace Ralbevia
{
    public class HitObject : MonoBehaviour
    {
        public string msg;

        private void OnCollisionEnter2D(Collision2D col)
        {
            if (col.gameObject.tag == "Hero")
            {
                Hero.s_hero.touchPoint.OpenSomeThingPanel();
                WindowControl.Instance.ShowWindow(CallBack, new string[] { msg });
            }
        }

        public void CallBack ()
        {
            TamagoCanvas.isSomeThingPanelOpen = false;
        }

    }


}
