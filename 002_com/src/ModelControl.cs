/*
 * Switches a character's Animator State integer on clicks and turns the model about its vertical
 * axis on drag. A left mouse press anywhere sets State to 0 or 1 at random, while OnClick steps
 * State through 0, 1, 2 and back to 0.
 */
using UnityEngine;

public class ModelControl : MonoBehaviour
{
	public float speed = 1f;

	private Animation animation;

	public Transform target;

	private Transform mTrans;

	private bool isDrag;

	private Animator animator;

	private int state = 0;

	void Start()
	{
		mTrans = this.transform;
		animator = this.GetComponent<Animator>();
		animation = this.GetComponent<Animation>();
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			state = UnityEngine.Random.Range(0, 2);
			animator.SetInteger("State", state);
		}
	}

	void OnClick()
	{
		state++;
		if (state >= 3)
		{
			state = 0;
		}

		animator.SetInteger("State", state);

	}

	private void OnDrag(Vector2 delta)
	{
		// Turning happens only while the stand clip plays, and clearing the click notification
		// stops the drag from also counting as a click. For example, delta.x of 10 at speed 1
		// turns by -5 degrees around Y.
		if (animation.IsPlaying("stand"))
		{
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
			if (this.target != null)
			{
				this.target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * this.speed, 0f) * this.target.localRotation;
			}
			else
			{
				this.mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * this.speed, 0f) * this.mTrans.localRotation;
			}
		}
	}
}
