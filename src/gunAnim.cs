using UnityEngine;

public class gunAnim : MonoBehaviour
{
    public float fasla;
    public float fastTime;
    public string axiss = "z";
    // Start is called before the first frame update
    void Start()
    {
        // Bounces back and forth forever; fastTime is subtracted from the .15 s duration, so keep
        // it below .15.
        iTween.MoveTo(gameObject, iTween.Hash(axiss, gameObject.transform.localPosition["xyz".IndexOf(axiss)] + .022f + fasla, "time",.15f - fastTime, "isLocal", true, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update()
    {
    }
}
