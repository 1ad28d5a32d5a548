/*
 * Gives one of the renderer's material slots, chosen by index, a random opaque colour at start. It
 * copies that material, tints the copy and writes the whole array back, because Renderer.materials
 * returns a copy of the array.
 */
using UnityEngine;
using CnControls;


public class colorChange : MonoBehaviour {

    public Material newMat;
    public int index;


	// Use this for initialization
	void Start () {
        Renderer renderer = GetComponent<Renderer>();
        newMat = new Material(renderer.materials[index]);

        float red = Random.Range(0.001f, 1.000f);
        float green = Random.Range(0.000f, 1.000f);
        float blue = Random.Range(0.000f, 1.000f);

        newMat.color = new Color(red, green, blue, 1.000f);



        Material[] localMat = renderer.materials;
        localMat[index] = newMat;
        renderer.materials = localMat;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
