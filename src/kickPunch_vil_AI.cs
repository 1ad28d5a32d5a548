/*
 * Drives a melee enemy. Each frame it faces the player and either chases it on the NavMesh or,
 * once inside minDistance, stands still and loops random punches and kicks. Player hits arrive as
 * trigger contacts with punch- or kick-tagged colliders. Each accepted hit freezes the AI for 1 s,
 * blocks further hits for 1.2 s and shrinks the health bar image; the bar's fill, not
 * currentHealth, decides death.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class kickPunch_vil_AI : MonoBehaviour
{
	UnityEngine.AI.NavMeshAgent nav_agent;
	Animator anim;
	public float minDistance = 5f;
	bool FREEZE;

	public float stoppingDist;

	public int totalHealth = 10;
	public Image bar;
	int currentHealth = 100;
	float damageQ = 0.1f;
	public bool heroDefeated;

	public bool uplevel1;
	int count;
	bool attack;
	bool isDead;
	bool nextFreeze;
	// Use this for initialization
	void Start ()
	{
		currentHealth = totalHealth;
		nav_agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
		anim = GetComponent<Animator> ();

		nav_agent.stoppingDistance = stoppingDist;
		// The bar is found by position (first child of the third child), so the prefab's child
		// order must not change.
		bar = transform.GetChild(2).transform.GetChild(0).GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		count++;


		if(!FREEZE)
			if(!isDead)
				getHero ();
		
	}

	void getHero()
    {
		transform.LookAt(heroStates.player.transform);
		float dist = Vector3.Distance (gameObject.transform.position, heroStates.player.transform.position);
		if (dist < minDistance)
        {
			// attack keeps the attack loop from restarting every frame while the player stays in
			// range; it is cleared when the player leaves range or a hit lands.
			if (!attack)
				if (!isDead)
				{
					attack = true;
					nav_agent.Stop ();
					// do the attack
					attackFunc ();
				}


        }
		else
		{
			attack = false;
			anim.Play ("run");
			nav_agent.Resume ();
			nav_agent.SetDestination (heroStates.player.transform.position);
			nav_agent.speed = 4;
		}

		
    }

	void attackFunc()
    {
		// A moreAttack still pending from an earlier loop is dropped, so only one loop runs.
		CancelInvoke ("moreAttack");
		moreAttack ();
	}

	void moreAttack()
	{
		// Random.Range with ints excludes the maximum, so ran is 0 or 1 with even odds. A punch
		// repeats after 0.3 s and a kick after 1.2 s, until attack or isDead stops the chain.
		int ran = Random.Range (0,2);
		if (attack) {
			
			if (!isDead) {
				if (ran == 0)
				{
					anim.Play("punch1");
					Invoke ("moreAttack", 0.3f);
				}
				else
				{
					anim.Play("kick1");
					Invoke ("moreAttack", 1.2f);
				}
			}
		}
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "punch" || other.tag == "kick") {

			if(!FREEZE)
				if (!nextFreeze)
					if (bar.fillAmount >= 0.2f)
					{

						getD ();

					}
			
		}
	}

	void restoreFreeze()
	{
		FREEZE = false;
	}

	void restoreNextFreeze ()
	{
		nextFreeze = false;
	}

	void getD()
    {
		attack = false;
		FREEZE = true;
		nextFreeze = true;
		currentHealth--;

		if(!heroStates.enemySoundManager.GetComponent<AudioSource>().isPlaying)
			heroStates.enemySoundManager.GetComponent<AudioSource> ().Play ();

		// From a full bar, roughly eight hits of 0.1 reach the 0.2 threshold; with uplevel1 each
		// hit removes a third as much, so about 24 hits.
		if (uplevel1)
			bar.fillAmount -= damageQ / 3f;
		else
			bar.fillAmount -= damageQ;
		anim.Play ("getDamage2");
		Invoke ("restoreFreeze", 1f);
		Invoke ("restoreNextFreeze", 1.2f);


		// attackCount is static and shared by all enemies, so on level 1 every hit from the eighth
		// onward calls showKey again.
		GamePlayController.attackCount += 1;
		if (GamePlayController.attackCount >= 8 && playerPrefz.getCurrentLevel () == 1) {
			GameObject.Find ("GameController").GetComponent<GamePlayController> ().showKey (gameObject.transform.position);
		}
		
		// The isDead check makes the death animation, collider shutdown and kill report happen
		// once.
		if (!isDead)
			if (bar.fillAmount <= 0.2f)
			{
				isDead = true;
				bar.fillAmount = 0f;
				anim.Play ("dead");
				GetComponent<CharacterController> ().enabled = false;

				GameObject.Find ("GameController").GetComponent<GamePlayController> ().enemyKilledInfo ();

			}
		
    }
}
