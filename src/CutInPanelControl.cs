/*
 * Fires the "CutIN" animator trigger on the panel and shows the set text. When AnimationEnd runs,
 * it calls the optional callback and then destroys the panel.
 */
using TMPro;
using UnityEngine;

public class CutInPanelControl:MonoBehaviour
{
    Animator animator;
    // Start is called before the first frame update

    void Start()
    {
        
    }
    [SerializeField]
    TextMeshProUGUI text;

    private EndCallback endCallback;
    public delegate void EndCallback();

    public void CutInStart()
    {
        GetComponent<Animator>().SetTrigger("CutIN");
    }

    public void SetText(string t)
    {
        text.text = t;
    }

    public void SetCallBack(EndCallback endCallback)
    {
        this.endCallback = endCallback;
    }

    public void AnimationEnd()
    {
        // With no callback set, the panel just destroys itself.
        if(endCallback != null)
        {
            endCallback();
        }
        Destroy(this.gameObject);
    }

}
