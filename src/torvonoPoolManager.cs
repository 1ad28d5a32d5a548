/*
 * Hands out GameObjects from fixed-size arrays in round-robin order, creating each slot's instance
 * only on first use. The parameterless getBullet works on the first array entry with the shared
 * index1 cursor and the bullet1 prefab, while getBullet(type) uses the chosen entry's own prefab
 * and tempIndex cursor. Each returned object has its Rigidbody velocity zeroed and is deactivated,
 * so the caller must place and activate it.
 */
using UnityEngine;

public class torvonoPoolManager : MonoBehaviour
{
    public GameObject bullet1;

    public int index1;

    [System.Serializable]
    public struct bullets
    {
        public GameObject bulletPrefab;
        public int tempIndex;
        public GameObject[] size1;
    }

    public bullets[] arrayAll;



    // Use this for initialization
    void Start()
    {


    }

    void Update123()
    {

    }

    public GameObject getBullet()
    {
        // Unity's bool test on an Object is false for null or destroyed objects, so a destroyed
        // slot is filled again here.
        if (!arrayAll[0].size1[index1])
        {
            arrayAll[0].size1[index1] = Instantiate(bullet1);
                
        }

        int index = index1;
        index1++;
        // The cursor wraps, so with three slots it yields 0, 1, 2, 0 and hands an object out again
        // even if it is still active.
        if (index1>= arrayAll[0].size1.Length)
        {
            index1 = 0;
        }
        arrayAll[0].size1[index].GetComponent<Rigidbody>().velocity = Vector3.zero;
        arrayAll[0].size1[index].SetActive(false);
        return arrayAll[0].size1[index];
    }

    public GameObject getBullet(int type)
    {
        int index = arrayAll[type].tempIndex;
        if (!arrayAll[type].size1[index])
        {
            arrayAll[type].size1[index] = Instantiate(arrayAll[type].bulletPrefab);

        }
        int localIndex = index;
        index++;
        arrayAll[type].tempIndex++;
        // The local index and tempIndex advance together, so both reset to 0 at the array end.
        if (index >= arrayAll[type].size1.Length)
        {
            index = 0;
            arrayAll[type].tempIndex = 0;
        }
        arrayAll[type].size1[localIndex].GetComponent<Rigidbody>().velocity = Vector3.zero;
        arrayAll[type].size1[localIndex].SetActive(false);
        return arrayAll[type].size1[localIndex];
    }
}
