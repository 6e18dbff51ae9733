/*
 * The first call writes the day name straight to the Text. Later calls store the name and replay
 * "DayOfTheWeek@Change" from the start, and ChangeText then applies the stored name.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

public class DayOfTheWeek : MonoBehaviour
{
    string dayOfTheWeek;
    bool init;

    public void SetDayOfTheWeek(Model.Week week)
    {
        this.dayOfTheWeek = week.ToString();
        if(init)
        {
            GetComponent<Animator>().Play("DayOfTheWeek@Change", 0, 0);
        }
        else
        {
            init = true;
            GetComponent<Text>().text = week.ToString();
        }
    }

    public void ChangeText()
    {
        GetComponent<Text>().text = dayOfTheWeek;
    }
}
