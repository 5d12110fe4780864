/*
 * An empty TipsView class deriving from Singleton<TipsView>, adding no members of its own.
 */
using UnityEngine;
using com.game.module.test;
using com.u3d.bases.display;

public class TipsView : Singleton<TipsView>
{

}
