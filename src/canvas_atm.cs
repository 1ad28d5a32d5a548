/*
 * Provides the ATM's numeric keypad. Each key calls func_num, which types into whichever
 * InputField ATM_CONTROLLER last set as current_input_field. OK checks that field according to
 * f_value and reports back to the parent ATM_CONTROLLER through afterPin, afterWithdraw,
 * afterTransfer1, afterTransfer2 or afterDeposit. Every rejection shows the shared wrongPinText
 * message and hides it 1.5 s later through f_pin.
 */
using UnityEngine;
using UnityEngine.UI;

public class canvas_atm : MonoBehaviour {

    /// <summary>
    /// OK dispatch code: 0 PIN, 1 withdraw amount, 2 transfer amount, 3 transfer target, 4 deposit.
    /// </summary>
    public int f_value; //for main use x
    public InputField current_input_field;
    public InputField f_pincode;
    ATM_CONTROLLER cont;

    bool pin_excep;
    public GameObject wrongPinText;
    Text wtxt;
    

	// Use this for initialization
	void Start () {
        wtxt = wrongPinText.GetComponent<Text>();
        wrongPinText.SetActive(true);
        // Starts on the PIN field, and f_value starts at 0, so the first OK checks the PIN.
        current_input_field = f_pincode;
        // The ATM_CONTROLLER is read from the parent, so this object has to be its direct child.
        cont = transform.parent.GetComponent<ATM_CONTROLLER>();
        f_pincode.inputType = InputField.InputType.Password;
        f_pin();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// i below 100 appends that number as text, 100 deletes the last character and anything above
    /// 100 is OK. For example, "12" followed by 100 becomes "1".
    /// </summary>
    public void func_num(int i) {

        if (ATM_CONTROLLER.sb_useKeypad)
        {
            if (i < 100)
            {
                current_input_field.text = (current_input_field.text) + i.ToString();
            }
            else if (i == 100) //if clear button is pressed
            {
                int textLen = current_input_field.text.Length;
                if (textLen > 0)
                {
                    current_input_field.text = current_input_field.text.Substring(0, textLen - 1);
                }

            }
            else//ok button clicked
            {
                print("now1 : " + f_value);
                if (f_value == 0) { checkPin(); }
                else if (f_value == 1) { checkWithdraw(); }
                else if (f_value == 2) { checkWithdraw(); }
                else if (f_value == 3) { checkTransfer(); }
                else if (f_value == 4) { checkDEPO(); }

            }
        }

    }

    void checkPin () {

        wtxt.text = "wrong pin!";
        int index_ = playerPrefz.getCurrentLevel() - 1;
        {
            // Always reads f_pincode, whatever field is current, and compares it with the PIN for
            // the level.
            if (string.Compare(f_pincode.text, cont.PINCODES_O[index_]) == 0)
            {
                cont.afterPin();
                wrongPinText.SetActive(false);
            }
            else
            {
                wrongPinText.SetActive(true);
                Invoke("f_pin", 1.5f);
                
            }
        }
    }

    void f_pin() {
        wrongPinText.SetActive(false);
    }

    void checkWithdraw()
    {
        int index_ = playerPrefz.getCurrentLevel() - 1;
        int val;
        // A failed parse leaves val at 0, so empty, non-numeric or too-large text is rejected as
        // below 500.
        int.TryParse(current_input_field.text, out val);
        // With a balance of 50000, 400 is rejected, 500 through 50000 pass and 50001 is rejected
        // as insufficient.
        if (val < 500)
        {
            wtxt.text = "sorry ,enter value more than or equal to 500!";
            wrongPinText.SetActive(true);
            Invoke("f_pin", 1.5f);
        }
        else if (val > cont.BankMoney_O[index_])
        {
            wtxt.text = "sorry , you do not have sufficient balance";
            wrongPinText.SetActive(true);
            Invoke("f_pin", 1.5f);
        }
        else {
            if(f_value == 1) cont.afterWithdraw();
            else if (f_value == 2) cont.afterTransfer1();
            else if (f_value == 4) cont.afterDeposit();
        }

    }

    /// <summary>
    /// Checks only the 500 minimum. Deposits have no upper limit.
    /// </summary>
    void checkDEPO() {
        int val;
        int.TryParse(current_input_field.text, out val);
        if (val < 500)
        {
            wtxt.text = "sorry ,enter value more than or equal to 500!";
            wrongPinText.SetActive(true);
            Invoke("f_pin", 1.5f);
        }
        else
        {
            cont.afterDeposit();
        }
    }

    /// <summary>
    /// Any text passes, including an empty field.
    /// </summary>
    void checkTransfer() {
        cont.afterTransfer2();    
    }

}
