/*
 * Plays the ATM robbery as one test. It sets level 1, opens Game_Play and builds the machine
 * inside Scenes.Build: screen panels, four inner panels with input fields, a keypad of digit, '<'
 * and '=' buttons, a trigger door and a kinematic player. The local Type helper clicks keypad
 * children by their names, so each key it types must be an active button on the keypad. Moving the
 * player onto the door starts the sequence. After the pin is entered, withdrawal, transfer and
 * deposit run in that order, and each is waited on with Host.Run before the next keys are typed.
 */
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The ATM robbery, built in the Game_Play scene as level 1 holds its ATM.
public class AtmRobberyTests
{
    [Fact]
    public void AtmTakesCardAndPinThenWithdrawalWinsLevelOneAndTransferAndDepositRunToTheirEnd()
    {
        Scenes.Start();
        PlayerPrefs.SetInt("LevelNo", 1);
        Host.Open("Game_Play");
        ATM_CONTROLLER atm = null;
        GameObject player = null, keypad = null;
        Scenes.Build(() =>
        {
            GameObject root = Scenes.Root("ATM");
            atm = root.AddComponent<ATM_CONTROLLER>();
            atm.ui_script = GamePlayUIController.instance;
            atm.HINT_C = Scenes.Child("Hint", root);
            atm.HintPin = Scenes.Child("HintPin", atm.HINT_C).AddComponent<Text>();
            atm.card = Scenes.Child("Card", root);
            // Both screen cameras start inactive. The keypad camera at z -3 is the only Camera
            // built here. At screen centre ScreenPointToRay gives x and y of 0, so the later
            // centre click casts straight along its forward axis.
            atm.camera_screen = Scenes.Child("ScreenCam", root, false);
            atm.camera_screen_keypad = Scenes.Child("KeypadCam", root, false);
            atm.camera_screen_keypad.transform.localPosition = new Vector3(0, 0, -3);
            atm.camera_screen_keypad.AddComponent<Camera>();
            atm.loadingPanel = Scenes.Child("Loading", root);
            atm.stackCash = Scenes.Child("Cash", root, false);
            // The tag, layer 11 and collider are what the centre click has to hit for the
            // withdrawal to be taken.
            atm.stackCash.tag = "cash";
            atm.stackCash.layer = 11;
            atm.stackCash.AddComponent<BoxCollider>();
            atm.stackCash_in = Scenes.Child("CashIn", root, false);

            GameObject screen = Scenes.Child("Screen", root);
            atm.canvas_ = screen.AddComponent<canvas_atm>();
            atm.canvas_.wrongPinText = Scenes.Child("Message", screen);
            atm.canvas_.wrongPinText.AddComponent<Text>();
            atm.panels = new[] { Scenes.Child("Welcome", screen), Scenes.Child("Pin", screen), Scenes.Child("Menu", screen) };
            atm.canvas_.f_pincode = atm.panels[1].AddComponent<InputField>();
            atm.innerPanel = new GameObject[4];
            // These are the children of each inner panel, indexed as InnerPanels uses them: 0
            // withdrawal, 1 balance, 2 transfer, 3 deposit. All of them start inactive.
            string[][] parts = { new[] { "Amount", "Take" }, new[] { "Balance" }, new[] { "Amount", "Account", "Done" }, new[] { "Amount", "Done" } };
            for (int i = 0; i < 4; i++)
            {
                // The loop variable is copied so that each lambda keeps its own index. Capturing i
                // itself would give every button the value 4, which is out of range for
                // innerPanel.
                int choice = i;
                Scenes.Button("Choice" + i, atm.panels[2], () => atm.InnerPanels(choice));
                atm.innerPanel[i] = Scenes.Child("Inner" + i, screen);
                foreach (string part in parts[i]) Scenes.Child(part, atm.innerPanel[i], false).AddComponent<InputField>();
            }
            keypad = atm.canvasKeypad = Scenes.Child("Keypad", screen);
            for (int i = 0; i < 10; i++)
            {
                int digit = i;
                Scenes.Button(i.ToString(), keypad, () => atm.canvas_.func_num(digit));
            }
            // The codes 100 and 101 go to func_num for '<' and '='. The test types as many '<' as
            // it typed digits before, then types the new value.
            Scenes.Button("<", keypad, () => atm.canvas_.func_num(100));
            Scenes.Button("=", keypad, () => atm.canvas_.func_num(101));

            GameObject door = Scenes.Child("Door", root);
            door.transform.localPosition = new Vector3(0, 0, -5);
            door.AddComponent<BoxCollider>().isTrigger = true;
            // The door sits at z -5 under the ATM root, while the player starts 50 units away on
            // x, so nothing starts until the player is moved.
            door.AddComponent<trigger1>().route = 1981;
            player = Scenes.Root("Player");
            player.tag = "Player";
            player.transform.position = new Vector3(50, 0, 0);
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>().isKinematic = true;
        });
        void Type(string keys) { foreach (char k in keys) Assert.True(Host.Click(keypad.transform.Find(k.ToString()).gameObject)); }
        Text message = atm.canvas_.wrongPinText.GetComponent<Text>();
        Host.Run(0.1f);
        // After 0.1 s the hint shows the pin that is accepted later, and the keypad stays hidden
        // until the player arrives.
        Assert.Equal("1211", atm.HintPin.text);
        Assert.False(keypad.activeSelf);

        // The player is placed on the door's position so that it overlaps the trigger.
        player.transform.position = new Vector3(0, 0, -5);
        Host.Run(2f);
        Assert.True(GamePlayUIController.instance.controls[2].activeSelf);
        // After 2 s the card has slid to z 0.788 (checked to 3 decimals) and the pin panel is
        // showing.
        Assert.Equal(0.788f, atm.card.transform.localPosition.z, 3);
        Assert.True(atm.panels[1].activeSelf);
        Type("1111=");
        Assert.Equal("wrong pin!", message.text);
        Assert.True(message.gameObject.activeSelf);
        // Four '<' clear the wrong pin "1111". Once the right pin is accepted, the message hides
        // within 1.5 s, the menu panel opens and the keypad closes.
        Type("<<<<1211=");
        Host.Run(1.5f);
        Assert.False(message.gameObject.activeSelf);
        Assert.True(atm.panels[2].activeSelf);
        Assert.False(keypad.activeSelf);

        // Withdrawal: over the balance is refused; within it the cash slides out and a click on it wins.
        int cash = PlayerPrefs.GetInt(playerPrefz.CASH);
        Assert.True(Host.Click(atm.panels[2].transform.Find("Choice0").gameObject));
        Host.Run(2.1f);
        // 60000 is over the balance, so it is refused and the cash stack stays hidden.
        Type("60000=");
        Assert.Equal("sorry , you do not have sufficient balance", message.text);
        Assert.False(atm.stackCash.activeSelf);
        // Five '<' clear the five digits of "60000". The 1000 withdrawal then slides the stack out
        // to z 0.713 within 2.1 s.
        Type("<<<<<1000=");
        Host.Run(2.1f);
        Assert.Equal(0.713f, atm.stackCash.transform.localPosition.z, 3);
        // A click in one rendered frame of 1/60 s, which here holds no physics step.
        Host.SetMousePosition(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Host.SetMouseButton(0, true);
        Host.Step();
        Host.SetMouseButton(0, false);
        Assert.False(atm.stackCash.activeSelf);
        Assert.Equal(1, GamePlayController.instance.BPwithdraw);
        // Withdrawing 1000 adds 200 to the saved cash and counts one withdrawal.
        Assert.Equal(cash + 200, PlayerPrefs.GetInt(playerPrefz.CASH));
        // The time scale is set back to 1 by hand after the win, ahead of the transfer and
        // deposit.
        Time.timeScale = 1;

        // Transfer: an amount under 500 is refused, then the amount and the account lead to Done.
        atm.InnerPanels(2);
        Host.Run(2.1f);
        Type("100=");
        // 100 is under 500 and refused. 700 is accepted, and after 2.1 s the account 12345 leads
        // to Done with the keypad closed.
        Assert.Equal("sorry ,enter value more than or equal to 500!", message.text);
        Type("<<<700=");
        Host.Run(2.1f);
        Type("12345=");
        Assert.True(atm.innerPanel[2].transform.Find("Done").gameObject.activeSelf);
        Assert.False(keypad.activeSelf);

        // Deposit: the cash goes in and Done shows as it arrives.
        atm.InnerPanels(3);
        Host.Run(2.1f);
        // A deposit of 900 shows the incoming cash at once. After 2.1 s it has reached z 0.793 and
        // Done is showing.
        Type("900=");
        Assert.True(atm.stackCash_in.activeSelf);
        Host.Run(2.1f);
        Assert.Equal(0.793f, atm.stackCash_in.transform.localPosition.z, 3);
        Assert.True(atm.innerPanel[3].transform.Find("Done").gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
