/*
 * Shows the collect progress bar and holds the id of the collect in progress. Events 40 and 41
 * from CollectMode lead to start or quit requests. Server events 38 and 39 show or hide the bar.
 * Update fills the bar over 5 seconds and then asks the server to end the collect.
 */
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

public class CollectView : BaseView<CollectView>
{
	private const float COLLECT_TIME = 5f;

	private const float PROTECTION_TIME = 8f;

	private UISlider slider;

	private float startTime;

	private GameObject collect;

	/// <summary>
	/// Zero means nothing is being collected; the id is reset to zero whenever the view opens or
	/// closes.
	/// </summary>
	public uint collectId
	{
		get;
		private set;
	}

	public override string url
	{
		get
		{
			return "UI/Main/Collect.assetbundle";
		}
	}

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.MiddleLayer;
		}
	}

	protected override void Init()
	{
		collect = FindChild("collect");
		slider = collect.GetComponent<UISlider>();
		collect.SetActive(false);
	}

	protected override void HandleAfterOpenView()
	{
		collectId = 0u;
	}

	protected override void HandleBeforeCloseView()
	{
		collectId = 0u;
	}

	public override void RegisterUpdateHandler()
	{
		Singleton<CollectMode>.Instance.dataUpdatedWithParam += UpdatedCurcollect;
		Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
	}

	public override void CancelUpdateHandler()
	{
		Singleton<CollectMode>.Instance.dataUpdatedWithParam -= UpdatedCurcollect;
		Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
	}

	public override void DataUpdated(object sender, int code)
	{
		// On MapMode code 40010, the current id is passed on as a stop through event 41.
		if (sender == Singleton<MapMode>.Instance && code == 40010)
		{
			Singleton<CollectMode>.Instance.CollectOut(collectId);
		}
	}

	private void UpdatedCurcollect(object sender, int code, object param)
	{
		uint num = (uint)param;
		switch (code)
		{
		case 38:
			collectId = num;
			slider.value = 0f;
			startTime = Time.realtimeSinceStartup;
			collect.SetActive(true);
			break;
		case 39:
			collectId = 0u;
			collect.SetActive(false);
			break;
		case 40:
			CollectStart(num, CollectType.Trap);
			break;
		case 41:
			CollectStop(num);
			break;
		}
	}

	/// <summary>
	/// While the bar is visible, elapsed seconds divided by 5 set the slider: after 2.5 s it reads
	/// 0.5. Past 5 s the end request is sent, and only once, because the bar is hidden in the same
	/// step. While the bar is hidden but an id is still held (waiting for the start or end reply),
	/// the id is dropped 8 s after startTime, so new collects can begin again.
	/// </summary>
	public override void Update()
	{
		if (collect.activeInHierarchy)
		{
			float num = Time.realtimeSinceStartup - startTime;
			slider.value = num / 5f;
			if (!(num <= 5f))
			{
				Singleton<CollectMode>.Instance.CollectEnd(collectId);
				collect.SetActive(false);
			}
		}
		else if (collectId != 0)
		{
			float num2 = Time.realtimeSinceStartup - startTime;
			if (!(num2 <= 8f))
			{
				collectId = 0u;
			}
		}
	}

	public override void CloseView()
	{
		base.CloseView();
	}

	/// <summary>
	/// Does nothing while the view is closed or another collect holds collectId. Otherwise it stops
	/// the player and claims the id at once, so repeated requests are blocked until the server
	/// replies, and then sends the start.
	/// </summary>
	public void CollectStart(uint id, CollectType type)
	{
		if (!IsOpened)
		{
			return;
		}
		if (collectId != 0)
		{
			return;
		}
		MeVo.instance.Controller.StopWalk(true);
		collectId = id;
		startTime = Time.realtimeSinceStartup;
		Singleton<CollectMode>.Instance.CollectStart(id);
	}

	/// <summary>
	/// Only the collect in progress can be stopped; any other id is ignored.
	/// </summary>
	public void CollectStop(uint id)
	{
		if (IsOpened)
		{
			if (collectId == id)
			{
				collect.SetActive(false);
				Singleton<CollectMode>.Instance.CollectQuit(id);
				collectId = 0u;
				slider.value = 0f;
			}
		}
	}
}
