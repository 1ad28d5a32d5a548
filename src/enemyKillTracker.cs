/*
 * Sorts every CharHealth under this object, including inactive ones, into enemy and hostage lists
 * by type. Each frame it then counts newly dead enemies once each. When the count reaches the
 * total, it adds one score plus one hostage score for each hostage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;

public class enemyKillTracker : MonoBehaviour {

	[System.Serializable]
	public class enemy{
		public CharHealth enemyHealth;
		public bool dead;
	}

	[System.Serializable]
	public class hostage{
		public CharHealth hostageHealth;
		public AICharacterControl aiChar;
		public bool freed;
	}

	public List<enemy> enemies;
	public List<hostage> hostages;

	[Space(10)]
	public int numberOfEnemies;
	public int enemiesKilled;

	public int numberOfHostages;
	public int hostagesFreed;

	[Space(10)]
	public Transform safePoint;

	// Use this for initialization
	void Start () 
	{
		// Anything not typed Enemy is treated as a hostage.
		for(int i=0; i<GetComponentsInChildren<CharHealth>(true).Length; i++)
		{
			if(GetComponentsInChildren<CharHealth>(true)[i].charType == CharHealth.type.Enemy)
			{
				enemy e = new enemy();
				e.enemyHealth = GetComponentsInChildren<CharHealth>(true)[i];
				enemies.Add(e);
			}
			else
			{
				hostage h = new hostage();
				h.aiChar = GetComponentsInChildren<CharHealth>(true)[i].GetComponent<AICharacterControl>();
				h.hostageHealth = GetComponentsInChildren<CharHealth>(true)[i];
				hostages.Add(h);
			}

		}

		numberOfEnemies = enemies.Count;
		numberOfHostages = hostages.Count;

	}
	
	// Update is called once per frame
	void Update () 
	{
		for(int i=0; i<enemies.Count; i++)
		{
			// The per-entry dead flag ensures each death is counted only once, though
			// enemyHealth.dead stays true.
			if(enemies[i].enemyHealth.dead && !enemies[i].dead)
			{
				enemies[i].dead = true;
				enemiesKilled ++;

				// With no enemies this loop never runs, so the clear bonus never fires.
				if(enemiesKilled >= numberOfEnemies)
				{

					increaseScore();

					// Every hostage is counted as freed and scored here, whatever its own health
					// state.
					for (int j = 0; j < hostages.Count; j++) {

						hostagesFreed++;
							gameManager.instance.increaseScore (true);
					}
				}
			}
		}
	}

	void increaseScore()
	{
		gameManager.instance.increaseScore();
	}
}
