// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: requests are answered by the in-process GameServer.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public string url;
        public string method;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        Dictionary<string, string> form;

        public bool isNetworkError { get { return isDone && responseCode == 0; } }
        public bool isHttpError { get { return isDone && responseCode >= 400; } }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri, method = "GET" };
        }

        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            return new UnityWebRequest { url = uri, method = "POST", form = new Dictionary<string, string>(form.fields) };
        }

        /// <summary>The answer arrives on a later frame, when the returned operation is polled (a coroutine waits on it).</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation(this);
        }

        internal void Complete()
        {
            if (isDone) return;
            GameServer.Answer answer = GameServer.Handle(url, form);
            isDone = true;
            responseCode = answer.Code;
            downloadHandler.text = answer.Text ?? "";
            if (answer.Code == 0) error = "Cannot resolve destination host";
            else if (answer.Code >= 400) error = "HTTP/1.1 " + answer.Code;
            Debug.Log("UnityWebRequest " + method + " " + url + " -> " + responseCode);
        }

        /// <summary>
        /// Dispose does nothing here, while Unity's releases the request's native resources.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Done from the frame after SendWebRequest (Time.frameCount has moved on); the answer is made then.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest;
        readonly int sentFrame;
        public UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; sentFrame = Time.frameCount; }
        public override bool isDone
        {
            get
            {
                // The answer is made only when isDone is read on a frame after the send, so a
                // request that nobody polls never completes, while Unity's requests progress on
                // their own.
                if (!webRequest.isDone && Time.frameCount > sentFrame)
                {
                    webRequest.Complete();
                    Finish();
                }
                return webRequest.isDone;
            }
        }
    }

    public class DownloadHandler
    {
        public string text;
    }
}
