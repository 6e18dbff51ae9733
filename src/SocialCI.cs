/*
 * Shares a screenshot with a message and a link through SocialConnector, using a fixed default
 * message when none is given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialCI : MonoBehaviour
{
    string text;
    string URL;

    string imagePath { get { return Application.persistentDataPath + "/image.png"; } }

    public void _share()
    {
        text = "ちくちく遊べる元祖モンスター育成＆ドット絵の世界でタマゴ探し！  #ポケファーム ";
        StartCoroutine(Share());
    }
    public void _share(string message)
    {
        text = message;
        StartCoroutine(Share());
    }
  

    public IEnumerator Share()
    {
        // The capture is written at the end of the frame, so the coroutine waits for that frame
        // and a further second before sharing the saved image path.
        ScreenCapture.CaptureScreenshot("image.png");
        yield return new WaitForEndOfFrame();

        URL = "https://share.example/redirect.html";

        yield return new WaitForSeconds(1);

        SocialConnector.SocialConnector.Share(text, URL, imagePath);
    }


}
