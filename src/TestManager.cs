/*
 * Test buttons that send the player's own server data to the backend, either as a new record or as
 * a post. Both callbacks receive a status code and do nothing with it.
 */
using UnityEngine;
using UnityEngine.Events;


public class TestManager : MonoBehaviour
{
    public void PressNewButton()
    {
        Model.ServerData data = new Model.ServerData().GetMyData();

        StartCoroutine(BackendMaster.s_BackEndMaster.NewMyDataCoroutine(data, PressNewCallBack));
    }
    void PressNewCallBack(int status)
    {

    }

    public void PressPushButton()
    {

        Model.ServerData data = new Model.ServerData().GetMyData();

        StartCoroutine(BackendMaster.s_BackEndMaster.PostMyDataCoroutine(data, PressPushCallBack));

    }
    void PressPushCallBack(int status)
    {

    }
}
