/*
 * A debug button steps through FileList, loading each entry as a GameObject through AssetManager
 * the first time and reusing the cached copy in resDictionary after that. Each press destroys the
 * previous instance and spawns the next at Position. Start turns backslashes into forward slashes,
 * so the cache keys and the load paths use the same separator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.game.manager;

public class EffectAssetBundleTest : MonoBehaviour
{
	public string[] FileList;
	public Vector3 Position;
	
	private GameObject curObj;
	
	private IDictionary<string, Object> resDictionary;
	
	private int curFileIndex = 0;

	// Use this for initialization
	void Start ()
	{
		resDictionary = new Dictionary<string, Object>();
		//转换路径
		for(int i = 0; i < FileList.Length;i++)
		{
			FileList[i] = FileList[i].Replace("\\", "/");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(0, 0, 100, 20), "特效打包测试"))
		{
			if(FileList.Length <= 0)
				return;
			if(null != curObj)
				Destroy(curObj);
			if(!resDictionary.ContainsKey(FileList[curFileIndex]))
			{
				AssetManager.Instance.LoadAsset<GameObject>(FileList[curFileIndex], effectLoaded, null, true , true);
			}
			else
			{
				effectLoaded(resDictionary[FileList[curFileIndex]] as GameObject);
			}
		}
	}
	
	private void effectLoaded(GameObject effectObj)
	{
		if(!resDictionary.ContainsKey(FileList[curFileIndex]))
		{
			resDictionary.Add(FileList[curFileIndex], effectObj);
		}
		GameObject obj = Instantiate(effectObj, Position, Quaternion.identity) as GameObject;
		curObj = obj;
		curFileIndex++;
		// Wraps back to 0 after the last entry; with 3 files the presses spawn 0, 1, 2, 0. OnGUI
		// returns on an empty list before any load, so this modulo is not reached with a zero
		// length.
		curFileIndex %= FileList.Length;
	}
}
