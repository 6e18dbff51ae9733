/*
 * Shows a training's outcome from IkuseiDataManager: pop text with its sound, a result window
 * given TrainingDispEnd, then the root Animator plays monster@wait.
 */
using UnityEngine;
using Model;
public class IkuseiMonster : MonoBehaviour
{
    public void AnimationEnd()
    {
        if (IkuseiDataManager.Instance.TrainingResult)
        {
            IkuseiUIManager.Instance.MakePopText("成功");
            SoundManager.Instance.PlaySystemSE(9);
        }
        else
        {
            SoundManager.Instance.PlaySystemSE(12);
            IkuseiUIManager.Instance.MakePopText("失敗");
        }
        
        WindowControl.Instance.ShowWindow(ButtonTapManager.Instance.TrainingDispEnd,
        IkuseiDataManager.Instance.TrainingResultText);
        IkuseiUIManager.Instance.MonsterGameObj.transform.root.GetComponent<Animator>().Play("monster@wait");
    }
}
