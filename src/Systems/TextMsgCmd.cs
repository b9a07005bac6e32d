using System;
using RSG;
using UnityEngine.Networking;

public class TextMsgCmd : MsgCmd
{
    public TextMsgCmd(GameApp _app) : base(_app)
    {
    }

    /// <summary>
    /// An overload, not an override: calls through MsgCmd reach the base Send.
    /// </summary>
    public IPromise<string> Send(string url)
    {
        Promise<string> promise = new Promise<string>();
        UnityWebRequest request = UnityWebRequest.Get(url);
        request.SendWebRequest().completed += operation =>
        {
            // HTTP errors and network failures both reject, with the URL in the message.
            if (request.result != UnityWebRequest.Result.Success)
            {
                promise.Reject(new Exception(url + ": " + request.error));
                return;
            }
            promise.Resolve(request.downloadHandler.text);
        };
        return promise;
    }
}
