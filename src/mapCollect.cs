using UnityEngine;

public class mapCollect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Touching the collectible with the Player-tagged object ends the level as won.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
        }
    }
}
