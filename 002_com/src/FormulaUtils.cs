/// <summary>
/// 配置强化属性计算公式
/// </summary>
using System;
using com.game.vo;
using UnityEngine;
using com.game.module.effect;

public class FormulaUtils
{
	public FormulaUtils ()
	{
		
	}

	/// <summary>
	/// Compound growth floor(base × ratio^level): 100 at ratio 1.1 and level 2 gives 121. An int
	/// ratio selects the other overload.
	/// </summary>
	public static int strength(int @base,int level,double ratio)
	{ 
		 return (int)Math.Floor (@base * Math.Pow (ratio, level));
	}

	/// <summary>
	/// 仙术属性=配置表基础属性*(强化系数^仙术等级)
	/// </summary>
	public static int xianshu(int baseCost,int level,double ratio)
	{
		return (int)Math.Floor (baseCost * Math.Pow(ratio, level));
	}
	//属性点数
	private static int f(int lv)
	{
        int a = 1;
        int b = 4;
		return lv * a + b;
	}
	//强化属性的增量（显示用）
	public static int strength(int baseValue,int lv,int ratio)
	{
        float a = 0.01f;
        // f(lv) is lv+4, so base 100, lv 5 and ratio 10 give 100 + 9×10×5×0.01 = 104.
        return (int)Math.Floor(baseValue + f(lv) * ratio * lv * a);
	}
	//强化消耗
	public static int stregthCost(int baseCost,int lv)
	{
		return baseCost * f(lv);
	}
}
