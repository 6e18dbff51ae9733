/*
 * Drives a monster's HP slider and a half-second blink when hit. Damage lowers and clamps the
 * slider and starts the blink. Update then fades the BattleMonster sprite's alpha until 0.5 s
 * pass, restores it and hides an empty slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamagePer : MonoBehaviour
{
    public bool isDamaged = false;
    float timeCnt = 0f;

    [SerializeField]
    Slider slider;

    // Update is called once per frame
    void Update()
    {
        if (isDamaged)
        {
            // |sin(t × 10)| swings alpha between 0 and 1 about three times a second.
            float alpha = Mathf.Abs(Mathf.Sin(Time.time * 10));
            gameObject.GetComponent<BattleMonster>().sp.color = new Color(1f, 1f, 1f, alpha);
            timeCnt += Time.deltaTime;
            if(timeCnt > 0.5f)
            {
                timeCnt = 0f;
                isDamaged = false;
                gameObject.GetComponent<BattleMonster>().sp.color = new Color(1f, 1f, 1f, 255f);
                if (slider.value <= 0f)
                {
                    slider.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetMaxValue(int value)
    {
        slider.maxValue = value;
        slider.value = value;
    }

    public void Damage(int damage)
    {
        isDamaged = true;
        slider.value -= damage;

        if (slider.value < 0f)
        {
            slider.value = 0;
        }
    }
}
