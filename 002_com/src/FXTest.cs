/*
 * Effect preview harness. Its buttons spawn prefabs from EffectPrefabList at this object's
 * position plus Offset, keeping only one spawned instance alive at a time. The ToAttack methods
 * set the Animator's curValue integer to 1, 2, 3 or 4.
 */
using UnityEngine;

public class FXTest : MonoBehaviour
{
	public GameObject[] EffectPrefabList;
	public float ScaleFactor = 1.0f;
	public Vector3 Offset = new Vector3(0 ,0 ,0);
	
	private GameObject obj;
	
	private Animator animator;
	
	private int value =1;
	
	private int prefabIndex = 0;
	
	// Use this for initialization
	void Start ()
	{	
		Resources.UnloadUnusedAssets();
		
		animator = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void ToAttack1()
	{
		animator.SetInteger ("curValue",1);
	}
	
	public void ToAttack2()
	{
		animator.SetInteger ("curValue",2);
	}
	
	public void ToAttack3()
	{
		animator.SetInteger ("curValue",3);
	}
	
	public void ToAttack4()
	{
		animator.SetInteger ("curValue",4);
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(0, 0, 100, 20), "ShowEffect"))
		{
			prefabIndex = 0;
			CreateObject();
		}
		if(GUI.Button(new Rect(200, 0, 100, 20), "连招"))
		{
			CreateObject();
			// The index advances after spawning, so repeated presses play 0, 1, 2 and then wrap;
			// pressing ShowEffect resets the index to 0 first.
			prefabIndex = (prefabIndex+1)%EffectPrefabList.Length;
		}
		
	}
	
	private void CreateObject()
	{
		if(null != obj)
			Destroy(obj);
		obj = Instantiate(EffectPrefabList[prefabIndex], gameObject.transform.position + Offset, Quaternion.identity) as GameObject;
	}
}
