/*
 * Six seconds after Start, fills the fishes array, whose length is set in the inspector, with
 * copies of random models at this object's position. Each copy is scaled uniformly by 1.3 to 2.8,
 * and from then on Update moves every fish forward along its own axis.
 */
using UnityEngine;

public class fishesRandom : MonoBehaviour {
    public Mesh mesh1;
    public GameObject[] models;
    public GameObject[] fishes;
    public bool init;
    void Start () {
        Invoke("Initi", 6f);
	}
    void Initi()
    {
        for(int i=0;i< fishes.Length;i++)
        {
            fishes[i] = Instantiate(models[Random.Range(0,models.Length)],transform.position,transform.rotation);
            fishes[i].transform.position = transform.position;
           fishes[i].transform.localScale = Vector3.one * Random.Range(1.3f,2.8f);
        }
        init = true;
    }
	void Update () {
        if (init)
        {
            for (int i = 0; i < fishes.Length; i++)
            {
                // Speed is re-rolled every frame, so fish move forward at an uneven 0.01 to 0.1
                // units per second.
                fishes[i].transform.Translate(Vector3.forward * Time.deltaTime * Random.Range(0.01f,0.1f));
            }
        }
        
	}
}
