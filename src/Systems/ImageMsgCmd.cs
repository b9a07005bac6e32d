/*
 * Sends a GET request for a url and returns a promise for a sprite, rejected with the url and
 * error text when the request fails.
 */
using System;
using RSG;
using UnityEngine;
using UnityEngine.Networking;

public class ImageMsgCmd : MsgCmd
{
    public ImageMsgCmd(GameApp _app) : base(_app)
    {
    }

    public IPromise<Sprite> Send(string url)
    {
        Promise<Sprite> promise = new Promise<Sprite>();
        UnityWebRequest request = UnityWebRequest.Get(url);
        // The promise is returned before the request completes, so callers must chain on it rather
        // than read a result at once.
        request.SendWebRequest().completed += operation =>
        {
            if (request.result != UnityWebRequest.Result.Success)
            {
                promise.Reject(new Exception(url + ": " + request.error));
                return;
            }
            // Nothing is drawn here, so the image is a blank sprite named after its url.
            Sprite sprite = new Sprite();
            sprite.name = url;
            promise.Resolve(sprite);
        };
        return promise;
    }
}
