using Model;
using UnityEngine;
using UnityEngine.UI;

public class AtackCnt : MonoBehaviour
{
    private MonsterData monsterData;

    [SerializeField]
    Slider slider;

    float SetValue;

    public MonsterData MonsterData { get => monsterData; set => monsterData = value; }
    public Slider Slider { get => slider; set => slider = value; }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The slider is left alone until MonsterData is assigned; after that it mirrors AtackCnt
        // every frame.
        if (monsterData != null)
        {
            slider.value = monsterData.AtackCnt;
        }
    }
}
