/*
 * Aims weaponObject at target while inRange, and otherwise toward this object's own position.
 * Whether in range or not, it fires pooled bullets every timeToFireAgain seconds until the parent
 * health_script reports dead. Each bullet is given the target and speed for bullet_off. destruct
 * stops the turret for good: it clears doubleCheck, tips the turret over, makes its collider
 * solid, and pushes it off its parent with an explosion.
 */
using UnityEngine;

public class turret_gun_ : MonoBehaviour {

	public GameObject gunRot;
	public  bool inRange, doubleCheck=true;
	public Vector3 desiredVector;
	public Transform target;
	public Transform weaponObject;
	public Quaternion desiredRotation;
	public AnimationCurve speedCurve;
	public float aimSpeed,minAngleX,maxAngleX;
	bool canFire=true;
	public GameObject bullet;
	int index;
	public GameObject[] array=new GameObject[10];
	public Transform spawnPoint;
	public float timeToFireAgain=0.2f,speedBullet=10;
	Rigidbody rb_t;
	// Use this for initialization
	void Start () {
		// Degrees to radians.
		minAngleX=minAngleX*3.14f/180f;
		maxAngleX=maxAngleX*3.14f/180f;
	}

	public void destruct()
	{
		doubleCheck=false;
		gunRot.GetComponent<Animation>().Stop();
		transform.localEulerAngles=new Vector3(56,transform.localEulerAngles.y,10);
		GetComponent<BoxCollider>().isTrigger=false;
		gameObject.AddComponent<Rigidbody>();
		GetComponent<Rigidbody>().AddExplosionForce(350,gameObject.transform.parent.position,10);
		gameObject.transform.parent=null;
	}

	// Update is called once per frame
	void Update () {
		if(doubleCheck)
		{
			aim();
			if(canFire)
			{
				// A dead parent clears doubleCheck, so Update stops aiming and firing from then
				// on.
				if(!GetComponentInParent<health_script>().isDead)
				{
					doubleCheck=true;
					fire();
				}
				else
				{
					doubleCheck=false;
				}
			}
		}
	}

	void aim()
	{
		if(inRange)
		{
			desiredVector=new Vector3(target.position.x-weaponObject.position.x,target.position.y-weaponObject.position.y,target.position.z-weaponObject.position.z);
			desiredRotation=Quaternion.LookRotation(desiredVector);

			desiredRotation.z=0;
		}
		else
		{
			desiredVector=new Vector3(transform.position.x-weaponObject.position.x,transform.position.y-weaponObject.position.y,transform.position.z-weaponObject.position.z);
			desiredRotation=Quaternion.LookRotation(desiredVector);
			desiredRotation.x=0;
			desiredRotation.z=0;

		}

		// The curve maps deltaTime times aimSpeed to a blend fraction, so the turn rate depends on
		// frame time and the curve's shape.
		float perc=speedCurve.Evaluate(Time.deltaTime*aimSpeed);
		weaponObject.rotation=Quaternion.Lerp(weaponObject.transform.rotation,desiredRotation,perc);
	}

	void fire()
	{
		canFire=false;

		spawnPoint.LookAt(target.position);

		// Wraps the pool index, so with 10 slots the 11th shot reuses slot 0.
		if(index>=array.Length)
		{
			index=0;
		}

		// Each empty slot is filled once; later shots move and reactivate the same bullet.
		if(!array[index])
		{
			array[index]=Instantiate(bullet,spawnPoint.position,spawnPoint.rotation);
		}
		array[index].transform.position=spawnPoint.transform.position;
		array[index].transform.rotation=spawnPoint.transform.rotation;
		array[index].SetActive(true);
		rb_t=array[index].GetComponent<Rigidbody>();
		// Zeroes velocity so a reused bullet drops the motion from its last flight.
		rb_t.velocity= Vector3.zero;
		array[index].GetComponent<bullet_off>().target=target;
		array[index].GetComponent<bullet_off>().speedF=speedBullet;
		Invoke("canFireF",timeToFireAgain);
		index++;
	}
	void canFireF()
	{
		canFire=true;
	}
}
