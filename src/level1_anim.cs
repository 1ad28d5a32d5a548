/*
 * Plays the level 1 intro cutscene. Start schedules the enemy's death animation and the table
 * breaking by delay, and cams1 cuts the camera through four poses while the hero walks to
 * heroRefp. The camera cuts at 0, 1, 3 and 6 seconds. At 11.35 s cams1 calls LEVEL1_after and
 * deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class level1_anim : MonoBehaviour
{
    public GameObject hero, enemy, table;
    public GameObject CAM;
    public Transform cPos1, cPos2, cPos3,cPos4;
    public Transform heroRefp;
    public float fheroWalk=5, fheroKick=5, fenemyDown=5, fTableBroke=5;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Herowalk", fheroWalk);
        Invoke("enemyDown", fenemyDown);
        Invoke("tableBroke", fTableBroke);
        StartCoroutine(cams1());
        

    }
    IEnumerator cams1()
    {
        camSet(cPos1);
        yield return new WaitForSeconds(1);
        // The hero moves at 4 units per second, so arrival time depends on distance; on arrival
        // on1 starts the kick.
        iTween.MoveTo(hero, iTween.Hash("position", heroRefp.position,"speed",4f, "easetype", iTween.EaseType.linear,"oncomplete","on1","oncompletetarget",gameObject));
        camSet(cPos2);
        yield return new WaitForSeconds(2);
        camSet(cPos3);
        yield return new WaitForSeconds(3);
        camSet(cPos4);
        yield return new WaitForSeconds(5.35f);
        GameObject.Find("GameController").GetComponent<GamePlayController>().LEVEL1_after();
        gameObject.SetActive(false);
    }
    public void camSet(Transform cPos)
    {
        CAM.transform.position = cPos.position;
        CAM.transform.rotation = cPos.rotation;
    }
    void Herowalk()
    {

    }
    void on1()
    {
        hero.GetComponent<Animator>().Play("kick");
    }
    void enemyDown()
    {
        enemy.GetComponent<Animator>().Play("death");
    }
    void tableBroke()
    {
        table.GetComponent<propHealth>().Dest1();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
