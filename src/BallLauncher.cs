/*
 * Fires pooled ball rigidbodies from this object's position toward a target on a ballistic arc,
 * with an optional path preview and a screen reticle that follows the ball. Awake fills the pool
 * and sets the static instance. In auto mode Start schedules shoot, and shoot then reschedules
 * itself. Each shoot takes the next pooled ball, resets it and shortens the delays, then calls
 * Launch, which applies the velocity from CalculateLaunchData. Launch and Update do nothing until
 * started is true, so a shot taken before that activates the ball without giving it a velocity.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallLauncher : MonoBehaviour
{
	public List<Rigidbody> objectPool;
	public int index = 0;
	public int numberOfObjects;
	public Transform parent;

	[Space(10)]
	public Rigidbody ball;
	public Transform target;
	[Space(10)]

	public bool debugPath;
	public Vector3 velocity;

    public bool started = false;

	[Space(10)]
	public RectTransform canvasRectT;
	public RectTransform reticle;


	public Transform objectToFollow;

	public enum type
	{
		keypress,
		auto,
		controlledByAnObject
	};

	public type shooterType;

	[Space(10)]
	public Vector2 currentPosition;
	public Vector2 clamp;

	[Space(10)]
	public float time;
	public float repeate;
	public float minRepeateRate;

	[Space(10)]
	public LineRenderer lineRend;

    public Animator playerAnim;

	void Awake()
	{
		instance = this;

		// The pool is built once here, from copies of the ball prefab under parent; each copy
		// stays kinematic with collisions off until shoot picks it.
		for (int i = 0; i < numberOfObjects; i++)
		{
			GameObject go = Instantiate(ball.gameObject, parent);

			go.GetComponent<Rigidbody>().isKinematic = true;
			go.GetComponent<Rigidbody>().detectCollisions = false;
			objectPool.Add(go.GetComponent<Rigidbody>());
		}
	}
	static public BallLauncher instance{ get; private set; }
	void Start()
	{
        if (shooterType == type.auto)
        {
            // The first shot waits time seconds; shoot keeps the chain going by invoking itself by
            // name.
            Invoke("shoot", time);
        }
    }

	[Space(10)]
	public float h = 25f;
	public float gravity = -18f;
	public float force = 1f;


	void Update()
	{
		if (ball == null || !started)
            return;

		velocity = CalculateLaunchData().initialVelocity;

		// Reticle stuff
		if (reticle != null)
		{
			// The reticle tracks the ball's screen point, clamped to the canvas size so it stays
			// on screen when the ball leaves the view.
			currentPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, ball.position);


			clamp = canvasRectT.sizeDelta;

			currentPosition.x = Mathf.Clamp(currentPosition.x, 0, canvasRectT.sizeDelta.x);
			currentPosition.y = Mathf.Clamp(currentPosition.y, 0, canvasRectT.sizeDelta.y);

			reticle.position = currentPosition;
		}

		if (debugPath)
		{
			DrawPath();
		}
	}

	public void shoot(){

        GameObject go = objectPool[index].gameObject;
		go.SetActive(true);

		go.transform.position = transform.position;
		ball = go.GetComponent<Rigidbody>();
		ball.isKinematic = false;
		ball.detectCollisions = true;

		ball.rotation = Quaternion.identity;
        ball.velocity = Vector3.zero;
		ball.AddTorque(Vector3.right * 100, ForceMode.VelocityChange);


		// Each shot shortens both delays by 0.1 s; e.g. repeate 1.0 becomes 0.9, then it is
		// clamped between minRepeateRate and 3.
		repeate -= 0.1f;
		time -= 0.1f;



		repeate = Mathf.Clamp(repeate, minRepeateRate, 3);
		time = Mathf.Clamp(time, 0, 3);


		// The index wraps, so with 5 pooled balls it runs 0..4 and back to 0, reusing a ball that
		// may still be in flight.
		if (index + 1 < objectPool.Count)
			index++;
		else
			index = 0;
		
		Launch();
		if (shooterType == type.auto)
			Invoke("shoot", repeate);
	}

	public void Launch()
	{

        if (!started)
            return;
		// Physics.gravity is global, so this setting applies to every rigidbody in the scene, and
		// it matches the value the launch maths assumes.
		Physics.gravity = Vector3.up * gravity;
		ball.useGravity = true;
		ball.velocity = CalculateLaunchData().initialVelocity * force;
	}

	LaunchData CalculateLaunchData()
	{
		float displacementY = target.position.y - ball.position.y;
		Vector3 displacementXZ = new Vector3(target.position.x - ball.position.x, 0, target.position.z - ball.position.z);
		// Rise time to apex height h plus fall time from h down to the target. With gravity -18, h
		// 25 and a level target, each root is sqrt(50/18), about 1.67 s, for a total of about 3.33
		// s. h must exceed the target's height above the ball, or the second root is of a negative
		// number and yields NaN.
		float time = Mathf.Sqrt(-2 * h / gravity) + Mathf.Sqrt(2 * (displacementY - h) / gravity);
		Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * h);
		Vector3 velocityXZ = displacementXZ / time;

		// Multiplying by -Sign(gravity) turns the vertical speed upward while gravity is negative.
		return new LaunchData(velocityXZ + velocityY * -Mathf.Sign(gravity), time);
	}

	void DrawPath()
	{
		LaunchData launchData = CalculateLaunchData();

		Vector3 previousDrawPoint = ball.position;

		int resolution = 30;
		for (int i = 1; i <= resolution; i++)
		{
			// Thirty evenly spaced samples up to timeToTarget, using the same
			// constant-acceleration formula the physics follows.
			float simulationTime = i / (float)resolution * launchData.timeToTarget;
			Vector3 displacement = launchData.initialVelocity * simulationTime + Vector3.up * gravity * simulationTime * simulationTime / 2f;
			Vector3 drawPoint = ball.position + displacement;

			if (lineRend != null)
			{
				// The renderer gets only two points, so after the loop it spans from the ball to
				// the second-to-last sample.
				lineRend.SetPosition(0, ball.position);
				lineRend.SetPosition(1, previousDrawPoint);
			}

			Debug.DrawLine(previousDrawPoint, drawPoint, Color.green);
			previousDrawPoint = drawPoint;
		}
	}

	/// <summary>
	/// Holds the launch velocity together with the flight time it was solved for, so DrawPath can
	/// sample the same arc.
	/// </summary>
	struct LaunchData
	{
		public readonly Vector3 initialVelocity;
		public readonly float timeToTarget;

		public LaunchData(Vector3 initialVelocity, float timeToTarget)
		{
			this.initialVelocity = initialVelocity;
			this.timeToTarget = timeToTarget;
		}
	}
}
