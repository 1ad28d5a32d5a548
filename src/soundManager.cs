/*
 * Holds named audio clips set in the Inspector. getClipByName searches them in order with exact
 * string comparison; the first match wins, and a miss logs and returns null.
 */
using UnityEngine;
using System.Collections;

public class soundManager : MonoBehaviour {

    public AudioClip player_run;
    public AudioClip player_walk;
    public Hashtable hash = new Hashtable();
	[System.Serializable]
	public class clipe{
		public string name;
		public AudioClip  clip;
	}
	public clipe[] clips = new clipe[5];

    public Hashtable hash1 = new Hashtable()
    {
        {"asd","asd"},
        {"asdasd","asdaasd"}
    };

    void Start () 
	{
	
	}

    public AudioClip getClipByName(string n)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == n) {
                return clips[i].clip;
            }
        }
		print ("Exception:  name not in list" );
        return null;
    }

}
