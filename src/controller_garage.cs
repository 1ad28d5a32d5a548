/*
 * Runs a garage paint shop. It builds one colour button per colorsPaint entry, plus wheel buttons,
 * marks the selected box with a frame, and charges cash through playerPrefz to repaint. Box 0 is
 * white and box n is colorsPaint[n-1]; the same numbering is saved per car. Apply takes
 * rateListPaint and saves the box. Particles then start, and 1.5 s later invk1 starts a
 * FixedUpdate blend of prn and thisM1 toward the target. A further 4 s on, invokePaint stops the
 * particles and writes the final colour into the car's materials. paintDn blocks a second purchase
 * until then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class controller_garage : MonoBehaviour {

	[System.Serializable]
	public struct moreColors{
		public Material[] cArray;
	}

	public moreColors[] animColors;



	public GameObject[] jetsport1;

	    public Text cashT;
	public Text applyPaintT;
	public GameObject ApplyButtonPaint;

	//Value for Paint job
	public bool paintingInProgress;
	public Color oldMat;
	public Color newMatColor;
	public bool Invoker=false;
	public Button basicButton;
	public Button basicWheelButton;

	public int desiredAmountColors;
	public Color[] colorsPaint; // set RGBA for button

	public Material prn;

	public GameObject imgFrame;
	public GameObject paintBoxesParent;

	public int       currentBoxIndex;
	public int 			currentCarIndex;

	private ParticleSystem[] partsPaint;
	public GameObject mainParticlesGO;


	public Sprite[] arrayWheelsImages;


	//paying block

	bool paintDn=false;

	public Material thisM1;


	void Start () {
		//init paint and wheels buttons
		init_buttons_paints();

		init_buttons_wheels();

		//get all parts
		getAllParts();
		PlayStopAllParts(false);



		cashT.text=playerPrefz.getCash().ToString();
		applyPaintT.text="Apply new paint for "+playerPrefz.rateListPaint+"$";
		moneyCheck();

		initPaintsWhole();
	}

	void initPaintsWhole(){

		// The saved index uses box numbering, where 0 means white.
		int temp = playerPrefz.getIndexPaint(currentCarIndex);

		currentBoxIndex = temp;

		// Child k of paintBoxesParent must be box k. Clones are added after basicButton under its
		// parent, so this holds when basicButton is that parent's first child.
		imgFrame.transform.parent = paintBoxesParent.transform.GetChild (currentBoxIndex);
		imgFrame.GetComponent<RectTransform> ().localPosition = Vector3.zero;


		var scroll = jetsport1 [0].GetComponentInChildren<Scrollbar> ();
		scroll.value = 0.001f;
		try{
		// The scrollbar is set to index over colour count; e.g. box 3 of 6 colours gives 0.5.
		scroll.value = temp / (colorsPaint.Length*1.0f);
		}catch{}

		if (temp<1) {
			
			newMatColor = Color.white;

		} else {
			newMatColor = colorsPaint [temp - 1];
		}

		settingColors ();

	}
		

	void moneyCheck(){
		cashT.text = playerPrefz.getCash ().ToString ();
	
		// The Apply button is disabled whenever cash is below the paint price.
		if (playerPrefz.getCash () < playerPrefz.rateListPaint) {
			//can't buy new paint
			ApplyButtonPaint.GetComponent<Button>().interactable= false; 
		} else {
			ApplyButtonPaint.GetComponent<Button>().interactable= true; 
		}
	}

	void offOptions(){
		int i = 0;
		for (i = 0; i < jetsport1.Length; i++) {
			jetsport1[i].SetActive(false);
		}
	}
	void FixedUpdate(){

		if (paintingInProgress) {

			// Invoker is cleared on the first fixed step after invk1, so the 4 s end timer is
			// scheduled once per job.
			if (Invoker) {
				Invoker = false;
				Invoke ("invokePaint", 4.0f);
			}


		
			// Each fixed step closes 2% of the remaining gap. At a 0.02 s step, the 200 steps in 4
			// s leave about 0.98^200, roughly 1.8%, of the gap, and invokePaint then snaps the car
			// materials to the final colour.
			oldMat = Color.Lerp (oldMat, newMatColor, 0.02f);


            prn.color = oldMat;
            thisM1.color = prn.color;
        }

	}

	/// <summary>
	/// Ends a job. It stops particles, snaps car materials to the final colour, and allows a new
	/// purchase.
	/// </summary>
	void invokePaint(){
		paintingInProgress = false;
		PlayStopAllParts (false);
		settingColors ();
		paintDn = false;
	}


	void settingColors(){
		// These are shared material assets for the current car, so every object using them changes
		// colour.
		for (int i=0;i<animColors[currentCarIndex].cArray.Length;i++){
			animColors [currentCarIndex].cArray [i].color = newMatColor;
		}
	}
	
 
	//=================initialize functions==========================
	void init_buttons_paints(){
		int i;
		for (i = 0; i < colorsPaint.Length; i++) {

			// Each lambda gets its own copy of the loop index; without it, every button would see
			// the final value of i.
			int vl = i; 

			Button temp = Instantiate (basicButton, basicButton.transform.parent);
			GameObject tempGo = temp.transform.GetChild (0).gameObject;
			tempGo.GetComponent<Image> ().color = colorsPaint [vl];

			temp.GetComponent<Button> ().onClick.AddListener (() => {buttonC (vl);});

		}
        
		// The base button passes -1, which becomes box 0 (white).
		basicButton.onClick.AddListener (() => {buttonABC (-1);});
	}

	void init_buttons_wheels(){
		for (int i = 0; i < arrayWheelsImages.Length; i++) {

			int vl = i; 

			Button temp = Instantiate (basicWheelButton, basicWheelButton.transform.parent);
			temp.GetComponent<Image>().sprite = arrayWheelsImages[vl];


			temp.GetComponent<Button> ().onClick.AddListener (() => {buttonWheelChange (vl);});

		}

		basicWheelButton.onClick.AddListener (() => {buttonWheelChange (-1);});
	}

	//=====BUTTONB_TEST=========
		void buttonC(int par){
	
			// Colour i maps to box i+1, because box 0 is reserved for white.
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

		// Only panel value stays active; a value outside the range hides them all.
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


		bool canBuy=false;

		// Payment happens only when cash covers the price and no job is running; canBuy records
		// that the money was taken.
		if (playerPrefz.getCash () >= playerPrefz.rateListPaint && !paintDn) {
			playerPrefz.setCash (playerPrefz.getCash () - playerPrefz.rateListPaint);
			moneyCheck ();
			canBuy = true;

		}



		if (!paintDn && canBuy) {
			paintDn = true;
			oldMat = prn.color;
			// The paid box is saved for this car, whatever box is clicked during the job.
			playerPrefz.setIndexPaint (currentCarIndex, currentBoxIndex);

			if (currentBoxIndex < 1) {
				newMatColor = Color.white;
			} else {
				// A box past the colour list would throw here, so boxes must not outnumber colours
				// plus one.
				newMatColor = colorsPaint [currentBoxIndex - 1];
			}
			// Particles take the target colour before they start playing.
			changeColorParts (newMatColor);
			PlayStopAllParts (true);
			// The visible blend starts 1.5 s after purchase, while the particles run immediately.
			Invoke ("invk1", 1.5f);
		}
		}


}
