/*
 * Starts a looping ping-pong iTween when the object is created. The object either scales by
 * offsetX/offsetY, or moves its local position by them, taking time seconds per leg. The starting
 * values are read first, so the offsets are relative. Only the move effect uses easeT.
 */
using UnityEngine;

public class effectScale : MonoBehaviour {

	private float origX;
	public float offsetX;
	private float origY;
	public float offsetY;
	public enum effects{scale,arrowEffect}
	public effects type;
	public iTween.EaseType easeT;
	public float time=1f;
	// Use this for initialization
	void Start () {
		if (type == effects.scale)
{
		origX = this.gameObject.transform.localScale.x;
		origY = this.gameObject.transform.localScale.y;
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", origX +offsetX, "y", origY +offsetY, "time",time,

			"looptype", iTween.LoopType.pingPong));
}
else if(type==effects.arrowEffect)
{
	origX=this.gameObject.transform.localPosition.x;
	origY=this.gameObject.transform.localPosition.y;
	iTween.MoveTo (this.gameObject, iTween.Hash ("x", origX +offsetX, "y", origY +offsetY, "time",time,
		"easetype",easeT, "islocal",true,
			"looptype", iTween.LoopType.pingPong));
	}
}
	
	// Update is called once per frame
	void Update () {
		
	}
}
