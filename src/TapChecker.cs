/*
 * Returns the name of the 2D collider under the current touch or mouse click, or an empty string
 * when nothing is hit.
 */
using UnityEngine;

public class TapChecker
{
    public string TapCheck()
    {
        string hitName = string.Empty;

        //タップながしてみた
        if (0 < Input.touchCount)
        {
            // Every touch is tested on each call whatever its phase, and a later touch that hits
            // overwrites an earlier one's name.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                Vector2 rayPos = Camera.main.ScreenToWorldPoint(touch.position);

                RaycastHit2D hit = Physics2D.Raycast(rayPos, Vector2.zero);

                if (hit.collider != null)
                {
                    hitName = hit.collider.gameObject.name;
                }
            }
        }

        // A click counts only on the frame the button goes down, and a hit here replaces any name
        // found from touches.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // ray.origin, ray.direction に
            // rayの出発点と方向が入る
            RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction);

            // Rayを投射して何かのコライダーに接触した時

            if (hit2D)
            {
                hitName = hit2D.collider.gameObject.name; //Raycastにあたったオブジェクト
            }
        }
        return hitName;
    }
}
