/*
 * Wraps a goods entry with its own id and a count that can grow, and recycles instances through a
 * static pool of up to ten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.vo;

public class GetItemVo
{

    public uint id;
    public PCustomDataType.PGoods pGoods;
    public int count;

    public GetItemVo(PCustomDataType.PGoods p)
    {
        init(p);
    }

    public static List<GetItemVo> pool = new List<GetItemVo>();

    private void init(PCustomDataType.PGoods p)
    {
        pGoods = p;
        count = p.count;
        id = p.id;
    }

    /// <summary>
    /// Takes the first pooled instance and overwrites its fields, or allocates a new one when the
    /// pool is empty.
    /// </summary>
    public static GetItemVo ValueOf(PCustomDataType.PGoods p)
    {
        GetItemVo vo = null;
        if (pool.Count > 0)
        {
            vo = pool[0];
            pool.RemoveAt(0);
            vo.init(p);
        }
        else
        {
            vo = new GetItemVo(p);
        }
        return vo;
    }

    /// <summary>
    /// Once ten instances are pooled, further disposed objects are not kept.
    /// </summary>
    public void dispose()
    {
        pGoods = null;
        if (pool.Count < 10)
        {
            pool.Add(this);
        }
    }
}
