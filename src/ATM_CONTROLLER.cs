/*
 * Runs an ATM mini-game. Start resets every panel, shows the PIN hint for the current level and
 * records where the card and cash stacks start. showControls slides the card in and, through
 * changePanel(1), opens PIN entry on the keypad. The keypad's canvas_atm reads the static
 * sb_useKeypad to decide whether to take presses, and calls back afterPin, afterWithdraw,
 * afterTransfer1/2 and afterDeposit. InnerPanels and useKey1 point that keypad at a new InputField
 * and mode. A withdrawal ends only when a left click hits the cash object, which bumps the
 * withdraw counter on GamePlayController and calls comp_it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ATM_CONTROLLER : MonoBehaviour {

    public bool startBool;

    /// <summary>
    /// canvas_atm ignores every keypad press while this is false. afterPin clears it, and useKey1
    /// sets it again two seconds after an inner panel opens.
    /// </summary>
    public static bool sb_useKeypad;
    public static bool sb_usePanel;
    public canvas_atm canvas_;
    /// <summary>
    /// Indexed by current level minus one, so level 1 reads element 0. canvas_atm.checkPin compares
    /// the typed PIN with that element.
    /// </summary>
    public string[] PINCODES_O = new string[]{"1211","1111","1111","1111","1111"};
    /// <summary>
    /// Balance per level, indexed the same way as PINCODES_O. Inner panel 1 shows it, and it is the
    /// upper limit in canvas_atm.checkWithdraw.
    /// </summary>
    public int[] BankMoney_O = new int[] { 50000, 40000, 30000, 60000, 10000 };
    public GameObject HINT_C;
    public Text HintPin;
    public GameObject card;
    /// <summary>
    /// Recorded in Start so that every showControls restarts the card slide from the same spot.
    /// </summary>
    Vector3 init_card;
    public GameObject camera_screen, camera_screen_keypad;
    public GameObject[] panels;
    public GameObject loadingPanel;
    public GameObject canvasKeypad;
    public GameObject stackCash,stackCash_in;
   Vector3 init_stackCash, init_stackCash_in;

    public GamePlayUIController ui_script;
    public GameObject[] innerPanel;
    GamePlayController GPC;
	// Use this for initialization
	void Start () {

        // The per-level arrays are read at level minus one, so a level of 0 would give index -1.
        // Clamping it to 1 keeps that index at 0 or above.
        if (playerPrefz.getCurrentLevel() < 1)
        {
            playerPrefz.setCurrentLevel(1);
        }

        if (!GPC) {
            GPC = FindObjectOfType<GamePlayController>();
        }

        if (!GPC) {
            Debug.LogError("---------");
        }
        


        sb_useKeypad = true;
        sb_usePanel = false;

        // offAllPanels repeats this loop and also hides the inner panels and the loading panel, so
        // after both only panels[0] and the hint are turned back on.
        for(int i = 0 ; i < panels.Length;i++){
            panels[i].SetActive(false);
         }
        offAllPanels();

        panels[0].SetActive(true);
        HINT_C.SetActive(true);
        HintPin.text = PINCODES_O[playerPrefz.getCurrentLevel()-1];
        canvasKeypad.SetActive(false);

        init_stackCash = stackCash.transform.localPosition;
        init_stackCash_in = stackCash_in.transform.localPosition;
        
        init_card = card.transform.localPosition;
        if (startBool) { showControls(); }
	}

    public void exitButton()
    {
        print(100);
        camera_screen_keypad.SetActive(false);
        camera_screen.SetActive(false);
        HINT_C.SetActive(false);
        // Mode 1 here is the counterpart of the mode 3 set in showControls. It is set before
        // ShowControls is called.
        GamePlayUIController.playerMode = 1;
        ui_script.ShowControls();
        offAllPanels();
        panels[0].SetActive(true);
    }
	
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            detectCashClick();
        }
	}

    void falseKeypad()
    {
        camera_screen_keypad.SetActive(false);
        canvasKeypad.SetActive(false);
        HINT_C.SetActive(false);    
        camera_screen.SetActive(true);
    }



    public void showControls() {
        GamePlayUIController.playerMode = 3;
        ui_script.ShowControls();


        card.SetActive(true);
        card.transform.localPosition = init_card;
        // Slides the card along local z to 0.788 over 1.35 s. Resetting the position first makes a
        // repeated call replay the whole slide.
        iTween.MoveTo(card, iTween.Hash("z", 0.788f, "time", 1.35f, "easetype", iTween.EaseType.linear, "islocal", true));
        camera_screen.SetActive(true);

        StartCoroutine(changePanel(1));
    }

    /// <summary>
    /// Hides panels[i-1], shows the loading panel for 1.25 s, then shows panels[i], so i must be at
    /// least 1. For i = 1 the keypad and hint appear a further 0.5 s later, 1.75 s in all. For i =
    /// 2 they are hidden.
    /// </summary>
    IEnumerator changePanel(int i) {
        panels[i-1].SetActive(false);
        loadingPanel.SetActive(true);
        yield return new WaitForSeconds(1.25f);
        panels[i].SetActive(true);
        loadingPanel.SetActive(false);

        if (i == 1)
        {
            yield return new WaitForSeconds(0.5f);
            camera_screen_keypad.SetActive(true);
            canvasKeypad.SetActive(true);
            HINT_C.SetActive(true);
        }
        if (i == 2)
        {
            camera_screen_keypad.SetActive(false);
            canvasKeypad.SetActive(false);
            HINT_C.SetActive(false);
        }
    }


    public void afterPin() {
        // Cleared before the panel change, so presses during the 1.25 s loading screen do nothing.
        sb_useKeypad = false;
        camera_screen_keypad.SetActive(false);
        StartCoroutine(changePanel(2));
    }

    void offAllPanels() {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(false);
        }

        for (int i = 0; i < innerPanel.Length; i++)
        {
            innerPanel[i].SetActive(false);
        }

        loadingPanel.SetActive(false);
    }


    /// <summary>
    /// Opens inner panel i after hiding all panels. 0 is withdraw (keypad mode 1), 1 shows the
    /// balance, 2 is the transfer amount (mode 2) and 3 is deposit (mode 4). 100 goes back to
    /// panels[2]. Any other value of 4 or more only hides everything.
    /// </summary>
    public void InnerPanels(int i) {
        offAllPanels();
        if (i < 4) { innerPanel[i].SetActive(true); }
        if (i == 0)
        {
            innerPanel[i].transform.GetChild(0).gameObject.SetActive(true);
            innerPanel[i].transform.GetChild(1).gameObject.SetActive(true);
            StartCoroutine(useKey1(1, innerPanel[i].GetComponentInChildren<InputField>()));
        }
        else if (i == 1)
        {
            innerPanel[i].GetComponentInChildren<InputField>().text = BankMoney_O[playerPrefz.getCurrentLevel() - 1].ToString();
        }
        else if (i == 2)
        {
            innerPanel[i].transform.GetChild(0).gameObject.SetActive(true);
            innerPanel[i].transform.GetChild(1).gameObject.SetActive(false);
            innerPanel[i].transform.GetChild(2).gameObject.SetActive(false);
            StartCoroutine(useKey1(2, innerPanel[i].transform.GetChild(0).GetComponentInChildren<InputField>()));
        }
        else if (i == 3)
        {
            innerPanel[i].transform.GetChild(0).gameObject.SetActive(true);
            innerPanel[i].transform.GetChild(1).gameObject.SetActive(false);
            StartCoroutine(useKey1(4, innerPanel[i].transform.GetChild(0).GetComponentInChildren<InputField>()));
        }
        else if (i == 100)             
        {
            offAllPanels();
            panels[2].SetActive(true);
        }
    }

    /// <summary>
    /// Sets the mode that canvas_atm's OK button dispatches on, empties the field and sends key
    /// presses to it. Two seconds later it shows the keypad and accepts presses again.
    /// </summary>
    IEnumerator useKey1(int val,InputField if1)
    {
        canvas_.f_value = val;
        if1.text = string.Empty;
        canvas_.current_input_field = if1;
        yield return new WaitForSeconds(2.0f);      
        camera_screen_keypad.SetActive(true);
        sb_useKeypad = true;
        canvasKeypad.SetActive(true);
    }



    /// <summary>
    /// Sets the cash stack back to its start and slides it to local z 0.713 over 2 s. The
    /// withdrawal finishes only when detectCashClick sees the cash clicked.
    /// </summary>
    public void afterWithdraw() {
        print(1);
        stackCash.SetActive(true);
        stackCash.transform.localPosition = init_stackCash;
        iTween.MoveTo(stackCash, iTween.Hash("z", 0.713f, "time", 2.0f, "easetype", iTween.EaseType.linear, "islocal", true));
    }

    void afterWithdraw2()
    {
        falseKeypad();
        innerPanel[0].transform.GetChild(0).gameObject.SetActive(false);
        innerPanel[0].transform.GetChild(1).gameObject.SetActive(false);
        // Hides both parts of the withdraw panel and counts one withdrawal.
        TASKCOMP("W");
    }



    /// <summary>
    /// Adds one to the GamePlayController counter for code W, D, T or M, then always calls comp_it.
    /// An unmatched code changes no counter.
    /// </summary>
    void TASKCOMP(string a)
    {
        if (a == "W")
        {
            GPC.BPwithdraw++;
        }
        if (a == "D")
        {
            GPC.BPdeposit++;
        }
        if (a == "T")
        {
            GPC.BPtransfer++;
        }
        if (a == "M")
        {
            GPC.BPmeeting++;
        }
        comp_it();
    }
 


    // Transfer Money Funcs
    public void afterTransfer1() {
        // Reached once canvas_atm accepts the transfer amount. It swaps to the second child of the
        // transfer panel and sets keypad mode 3, which sends the next OK to checkTransfer.
        innerPanel[2].transform.GetChild(0).gameObject.SetActive(false);
        innerPanel[2].transform.GetChild(1).gameObject.SetActive(true);
        StartCoroutine(useKey1(3, innerPanel[2].transform.GetChild(1).GetComponentInChildren<InputField>()));
    }

    public void afterTransfer2() {
        innerPanel[2].transform.GetChild(0).gameObject.SetActive(false);
        innerPanel[2].transform.GetChild(1).gameObject.SetActive(false);
        // Shows the transfer's final child and hides the keypad. No TASKCOMP counter is touched
        // here.
        innerPanel[2].transform.GetChild(2).gameObject.SetActive(true);
        falseKeypad();
    }


    //Deposit Money Funcs
    public void afterDeposit() {
        print("afterDeposit");
        innerPanel[3].transform.GetChild(0).gameObject.SetActive(false);
        falseKeypad();
        stackCash_in.SetActive(true);
        stackCash_in.transform.localPosition = init_stackCash_in;
        iTween.MoveTo(stackCash_in, iTween.Hash("z", 0.793f, "time", 2.0f, "easetype", iTween.EaseType.linear, "islocal", true));
        // The 2 s delay matches the 2 s slide of the deposited cash, so the confirmation child
        // appears as the slide ends.
        Invoke("afterDeposit2", 2.0f);
    }

    void afterDeposit2() {
        innerPanel[3].transform.GetChild(1).gameObject.SetActive(true);
    }

    //Balance Inquiry Funcs
    public void balanceInquiry() {

    }


    void detectCashClick()
    {
        // The ray comes from the keypad camera, and the mask 1 << 11 keeps only hits on layer 11.
        Ray R = camera_screen_keypad.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition); RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(R, out hit, Mathf.Infinity, 1 << 11))
			{ 
				print(hit.collider.gameObject);

				if (hit.collider.tag == "cash")
				{
					stackCash.SetActive(false);
					afterWithdraw2();
				}
				
				
			}
 
 
    }

    /// <summary>
    /// Finds GamePlayController again if the reference is missing. A point is awarded only on level
    /// 1.
    /// </summary>
    public void comp_it()
    {
        int val = playerPrefz.getCurrentLevel();

        if (!GPC) { GPC = FindObjectOfType<GamePlayController>(); }

        if (val == 1)
        {
            GPC.GOT_POINT();
        }

    }

}
