/*
 * Drives one floating row. SetPGood fills in the icon and a coloured "name X count" label and
 * places the row at its start position, and Update raises the row until it hides itself.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.manager;
using com.game.consts;

class GetItemit : MonoBehaviour
{
    private ItemContainer item;
    private UILabel labName;
    bool isInit = false;

    public GetItemit()
    { 
    }

    void init()
    {
        item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "item")).initContainer();
        item.setTipsActive(false);
        labName = NGUITools.FindInChild<UILabel>(gameObject, "name");
        isInit = true;
    }

    /// <summary>
    /// Child lookup runs lazily on first use, so a freshly cloned row needs no separate setup call.
    /// </summary>
    public void SetPGood(PCustomDataType.PGoods pGood, Vector3 position, int count)
    {
        if (!isInit)
        {
            init();
        }
        var goods = pGood;
        gameObject.transform.localPosition = position;
        gameObject.SetActive(true);
        item.setGoods(goods.goodsId, 0, true);
        item.updateGoodsSprite();
        string name = "", color = "";
        GoodsConst.GetNameColor(goods.goodsId, out name,out color);
        // The colour prefix and [-] wrap the name in NGUI colour markup; a count of 5 ends the
        // text with X5.
        labName.text = color + name + "[-]X" + count;
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            // The row rises 100 units per second; from a start y of 0 it passes 50 and hides after
            // about half a second, which frees it for reuse.
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 100 * Time.deltaTime, gameObject.transform.localPosition.z);
            if (gameObject.transform.localPosition.y > 50)
            {
                gameObject.SetActive(false);
            }
        }
    }

}
