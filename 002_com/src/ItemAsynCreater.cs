/*
 * Creates list items from a template under a parent, either at once (Add) or queued (AddAsyn) and
 * built later by Update. Each item is instantiated with NGUITools.AddChild, activated, handed to
 * its completion callback and appended to itemList. GetPoolItem reuses itemList by index. Parent
 * and template are copied into the task when it is queued, so changing them later affects only new
 * tasks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ItemAsynCreater : MonoBehaviour{
	
	GameObject _parent;
	public GameObject parent
	{
		get
		{
			if(_parent == null)
			{
				// With no parent set, items go under this object.
				return gameObject;
			}
			return _parent;
		}

		set
		{
			_parent = value;
		}
	}

	GameObject _itemTemplete;
	public GameObject itemTemplete
	{
		get
		{
			return _itemTemplete;
		}

		set
		{
			_itemTemplete = value;
			if(_itemTemplete != null)
			{
				// Hiding the template keeps it from showing as an item; CreateItem activates each
				// copy.
				_itemTemplete.SetActive(false);
			}
		}
	}

	public List<GameObject> itemList = new List<GameObject>();

	public int interval = 1; //间隔帧数
	public int asynCount = 1; //每帧要创建几个
	int frame = 1;
	Queue<AsynTaskData> itemQueue = new Queue<AsynTaskData>();


	void Awake(){
	}

	public virtual void AddAsyn<T>(Action<T> onComplete) where T : Component
	{
		this.AddAsyn(delegate(GameObject e) {
			// The component is added if missing before the callback receives it.
			onComplete(NGUITools.AddMissingComponent<T> (e));
		});
	}


	public virtual void AddAsyn<T>(Action<T, object> onComplete, object data = null) where T : Component
	{
		this.AddAsyn(delegate(GameObject e) {
			onComplete(NGUITools.AddMissingComponent<T> (e), data);
		});
	}


	protected void AddAsyn(Action<GameObject> onComplete){
		AsynTaskData data = new AsynTaskData ();
		data.itemTemplate = itemTemplete;
		data.parent = parent;
		data.createComplete = onComplete;
		itemQueue.Enqueue (data);
	}

	public virtual T Add<T>() where T : Component
	{
		// Synchronous creation with no callback; the node is returned directly.
		GameObject node = Add (null);
		return NGUITools.AddMissingComponent<T> (node);
	}

	public virtual void Add<T>(Action<T> onComplete) where T : Component
	{
		this.Add(delegate(GameObject e) {
			onComplete(NGUITools.AddMissingComponent<T> (e));
		});
	}


	public virtual void Add<T>(Action<T, object> onComplete, object data = null) where T : Component
	{
		this.Add(delegate(GameObject e) {
			onComplete(NGUITools.AddMissingComponent<T> (e), data);
		});
	}

	protected GameObject Add(Action<GameObject> onComplete){
		AsynTaskData task = new AsynTaskData ();
		task.itemTemplate = itemTemplete;
		task.parent = parent;
		task.createComplete = onComplete;
		return  CreateItem (task);
	}

	protected GameObject CreateItem(AsynTaskData task) {
		if(task.parent == null)
		{
			task.parent = gameObject;
		}

		var node = NGUITools.AddChild (task.parent, task.itemTemplate);
		node.SetActive (true);

		if(task.createComplete != null)
		{
			task.createComplete (node);
			task.createComplete = null;
		}


		itemList.Add (node);
		return node;
	}




	void Update () {
		if(itemQueue.Count == 0) return;
		// With interval 3, frame goes 1 to 2 to 3 over two calls, the third call builds a batch
		// and frame returns to 1, so batches come every third frame; interval 1 builds every
		// frame.
		if (frame % interval != 0) {
			frame++;
			return;
		}
		frame = 1;
		// count is capped by the queue size and the loop runs exactly count times, e.g. asynCount
		// 2 with 5 queued builds 2, 2, then 1.
		int count = Math.Min (asynCount, itemQueue.Count);
		while(--count > -1){
			AsynTaskData task = itemQueue.Dequeue ();
			CreateItem (task);
		}
	}
	
	public void Reposition(){
		if(grid != null)
		{
			grid.Reposition();
		}
	}
	
	bool hasInitGrid = false;
	UIGrid _grid;
	
	public UIGrid grid
	{
		get
		{
			// GetComponent runs only on the first access; later calls return that cached result,
			// even when it was null.
			if(hasInitGrid)
			{
				return _grid;
			}
			else
			{
				_grid = GetComponent<UIGrid>();
				hasInitGrid = true;
			}
			
			return _grid;
		}
	}
	
	public T GetPoolItem<T>(int index) where T : Component
	{
		T item;
		// An index inside itemList reuses that node; otherwise a new item is created at once and
		// appended at the end, whatever the index.
		if(itemList.Count > index)
		{
			item = itemList[index].GetComponent<T>();
		}
		else
		{
			item = Add<T>();
		}
		
		item.gameObject.SetActive(true);
		return item;
	}
}

/// <summary>
/// One pending creation; the callback is cleared after its single call in CreateItem.
/// </summary>
public class AsynTaskData{
	public GameObject parent;
	public GameObject itemTemplate;

	public Action<GameObject> createComplete;
}
