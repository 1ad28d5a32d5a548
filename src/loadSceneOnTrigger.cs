/*
 * Loads sceneName when a collider whose tag is listed in tags enters this trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class loadSceneOnTrigger : MonoBehaviour {

	public string sceneName;

	public List <string> tags;

	void OnTriggerEnter(Collider col){
		if (tags.Contains (col.tag)) {
            Application.LoadLevel (sceneName);
        }
	}
}
