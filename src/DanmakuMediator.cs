/*
 * Fills a Text component with one congratulation message. The message combines a random player
 * name with the product and template index given to SetData. SetData has to run before DoInit,
 * because DoInit formats the text once and never refreshes it.
 */
using UnityEngine;
using RSG;
using UnityEngine.UI;
using System;

public class DanmakuMediator : BaseMediator
{
    public Text content;

    private string _product;

    private int _index;

    public void SetData(string product, int index)
    {
        this._product = product;
        this._index = index;
    }

    public override IPromise DoInit()
    {
        content.text = AppendDanmakuString();
        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        return base.DoStop();
    }

    private string AppendDanmakuString()
    {
        string str = RandomString.GetRandomName();
        string s;
        // _index picks the template. Indices 0 to 3 mention the product, and 2 and 3 carry the
        // fixed amounts 6 and 58. Any other index ignores the product and shows an amount from 1
        // to 9, because Unity's int Random.Range excludes its upper bound.
        switch (_index)
        {
            case 0:
                s = string.Format("恭喜玩家{0}激活了{1}(特权),祝您游戏愉快!", str, _product);
                break;
            case 1:
                s = string.Format("恭喜玩家{0}激活了{1}(特权)!", str, _product);
                break;
            case 2:
                s = string.Format("感谢玩家{0}打赏了{1}元,获得了{2}回礼!", str, 6, _product);
                break;
            case 3:
                s = string.Format("感谢玩家{0}送出的{1}元打赏,{2}(特权)!", str, 58, _product);
                break;
            default:
                s = string.Format("感谢玩家{0}送出的{1}元打赏,感谢支持!祝您游戏愉快!", str, UnityEngine.Random.Range(1, 10));
                break;

        }
        return s;
    }
}
