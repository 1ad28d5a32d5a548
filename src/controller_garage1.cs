/*
 * Runs the same paint-box and wheel-button UI as the paid garage, without cash or saving. Start
 * selects box 0 (white). Apply starts the particles and, 1.5 s later, lets FixedUpdate blend prn
 * and thisM1 toward the chosen colour. After a further 4 s it stops the particles and leaves the
 * colour wherever the blend has reached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class controller_garage1 : MonoBehaviour {

	public GameObject[] jetsport1;

	//Value for Paint job
	public bool paintingInProgress;
	public Color oldMat;
	public Color newMat;
	public bool Invoker=false;
	public Button basicButton;
	public Button basicWheelButton;

	public int desiredAmountColors;
	public Color[] colorsPaint; // set RGBA for button

		public Material prn;

	public GameObject imgFrame;
	public GameObject paintBoxesParent;

	public int       currentBoxIndex;

	private ParticleSystem[] partsPaint;
	public GameObject mainParticlesGO;

	public Sprite[] arrayWheelsImages;

	public Material thisM1;


	void Start () {
		//init paint and wheels buttons
		init_buttons_paints();

		init_buttons_wheels();

		//get all parts
		getAllParts();
		PlayStopAllParts(false);


		// The frame starts on the first child, the white box, and no saved choice is read.
		currentBoxIndex = 0;
		imgFrame.transform.parent = paintBoxesParent.transform.GetChild (currentBoxIndex);
		imgFrame.GetComponent<RectTransform> ().localPosition = Vector3.zero;


	}

	void offOptions(){
		int i = 0;
		for (i = 0; i < jetsport1.Length; i++) {
			jetsport1[i].SetActive(false);
		}
	}
	void FixedUpdate(){

		if (paintingInProgress) {

			if (Invoker) {
				Invoker = false;
				// The 4 s end timer is scheduled once, on the first fixed step after invk1 sets
				// Invoker.
				Invoke ("invokePaint", 4.0f);
			}


			// Each step moves 2% of the way; e.g. going from black to white, the first step gives
			// grey 0.02 and the second 0.0396.
			oldMat = Color.Lerp (oldMat, newMat, 0.02f);

			prn.color = oldMat;
            thisM1.color = prn.color;
        }

	}

	/// <summary>
	/// Unlike the paid garage, no car materials are written here, so the final colour is whatever
	/// the blend reached.
	/// </summary>
	void invokePaint(){
		paintingInProgress = false;
		PlayStopAllParts (false);
	}
	
 
	//=================initialize functions==========================
	void init_buttons_paints(){
		int i;
		for (i = 0; i < colorsPaint.Length; i++) {

			//need to avoid closing in loop
			int vl = i; 

			Button temp = Instantiate (basicButton, basicButton.transform.parent);
			GameObject tempGo = temp.transform.GetChild (0).gameObject;
			tempGo.GetComponent<Image> ().color = colorsPaint [vl];

			temp.GetComponent<Button> ().onClick.AddListener (() => {buttonC (vl);});

		}

		// The base button passes -1, which maps to box 0 (white).
		basicButton.onClick.AddListener (() => {buttonABC (-1);});
	}

	void init_buttons_wheels(){
		for (int i = 0; i < arrayWheelsImages.Length; i++) {

			//need to avoid closing in loop
			int vl = i; 

			Button temp = Instantiate (basicWheelButton, basicWheelButton.transform.parent);
			temp.GetComponent<Image>().sprite = arrayWheelsImages[vl];


			temp.GetComponent<Button> ().onClick.AddListener (() => {buttonWheelChange (vl);});

		}

		basicWheelButton.onClick.AddListener (() => {buttonWheelChange (-1);});
	}

	//=====BUTTONB_TEST=========
		void buttonC(int par){
	
		// Colour i becomes box i+1, matching the child order when basicButton is first under
		// paintBoxesParent.
		currentBoxIndex = par+1;
		print (par);
		imgFrame.transform.parent = paintBoxesParent.transform.GetChild (currentBoxIndex);
		imgFrame.GetComponent<RectTransform> ().localPosition = Vector3.zero;

	}
	//=====BUTTONB_TEST=========
	void invk1(){	

		Invoker = true;
		paintingInProgress = true;
	}
	//=====BUTTONB_TEST=========
	public  void buttonABC(int par){
		print (par);

		currentBoxIndex = par+1;

		imgFrame.transform.parent = paintBoxesParent.transform.GetChild (currentBoxIndex);
		imgFrame.GetComponent<RectTransform> ().localPosition = Vector3.zero;
	}
	//==========PAINT FUNC ===========

	void getAllParts(){
		partsPaint = mainParticlesGO.GetComponentsInChildren<ParticleSystem> ();
	}

	void PlayStopAllParts(bool myBool){
		int i;

		for (i = 0; i < partsPaint.Length; i++) {

				if (myBool)
					partsPaint [i].Play ();
				else
					partsPaint [i].Stop ();

	}
	}

	void changeColorParts(Color myColor){
		
		int i;
		for (i = 0; i < partsPaint.Length; i++) {

			partsPaint [i].startColor = myColor;
		


		}

	}



	public void buttonWheelChange(int value)
	{
		
	}


	//for offer
	//=====ONclick=========
	public void changed_state(int value){//offers

		int i;

		// Only the panel whose index equals value is shown; any other value hides every panel.
		for (i = 0; i < jetsport1.Length; i++) {
			if (value==i){
				jetsport1[i].SetActive(true);
		}
		else{
				jetsport1[i].SetActive(false);
			}
		}

	

		}


	///save BUTTON


	public void APPLY_BUTTON_P(){


		// paintingInProgress becomes true only when invk1 runs, 1.5 s after the press, so this
		// guard does not cover that first delay.
		if (!paintingInProgress) {
			oldMat = prn.color;


				if (currentBoxIndex < 1) {
					newMat = Color.white;
				} else {
					// Box n uses colour n-1, since box 0 is white.
					newMat = colorsPaint [currentBoxIndex - 1];
				}
				changeColorParts (newMat);
				PlayStopAllParts (true);
				Invoke ("invk1", 1.5f);
			
		}
		}


}
