/*
 * Unity UI behaviours for menu screens. effectButton runs a coroutine that only waits in timed
 * steps. purchase_m is a carousel that shows one GameObject of list at a time, reads ownership and
 * cash through playerPrefz, and lets the player buy or select the shown entry. ui_mod repeats the
 * carousel and also swaps two canvases and stores a level mode. Both carousels keep their index in
 * a static field, so every instance of a class shares it and it outlives scene loads made with
 * Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;
using LitJson;



public class effectButton : MonoBehaviour
{
    public int startI;
    public int endI;
    public float rateTime;
    Image targetImage;
    // Use this for initialization
    void Start()
    {
        targetImage = GetComponent<Image>();
        StartCoroutine(str1());
    }

    IEnumerator str1()
    {

        yield return new WaitForSeconds(rateTime);
        {
            // The loop adds endI - startI more waits after the first one. For example, startI 2
            // and endI 5 give three more. If endI <= startI, there are none.
            for (int i = startI; i < endI; i++)
            {
                yield return new WaitForSeconds(rateTime);
                
             
            }
        }
    }
  


   
}
public class purchase_m : MonoBehaviour
{
    public GameObject[] list;
   public static int index=0;

    public Button leftB;
    public Button  rightB;

    public bool purchaseModule;

    public GameObject PanelPurchase;
    public Text cashT;


    public GameObject purchaseButton1;
    public GameObject selectButton1;

    public int BACK_TO_SCENE_NUM;

    /// <summary>
    /// The price for each list entry, looked up by index. moneyCheck and yesButton read
    /// arrayP[index], so there must be an entry for every index in list.
    /// </summary>
    public int[] arrayP = {0, 500,1000,1500 };



    // Use this for initialization
    void Start()
    {
        if (purchaseModule)
        {
            // Marks entry 0 as owned before the first refresh, so that entry shows the select
            // button instead of the purchase button.
            playerPrefz.setCarI(0, 1);
            rl();
        }


       
    }
    // Update is called once per frame
    void Update()
    {

    }


   
    public void left()
    {
        // left and right do not clamp the index themselves. chk disables leftB at 0 and rightB at
        // the last index, and that keeps the index inside list.
        index--;
        rl();

    }
    public void right()
    {
        index++;

        rl();
    }

    

    /// <summary>
    /// Refreshes in order: the arrow buttons, then the single active list entry, then the cash
    /// text. After that it shows purchase or select depending on whether getCarI(index) is above
    /// zero.
    /// </summary>
    void rl()
    {
        chk();

        for (int a = 0; a < list.Length; a++)
        {
            if (index == a) { list[a].SetActive(true); } else { list[a].SetActive(false); }
        }

        moneyCheck();
      
       
        if (playerPrefz.getCarI(index) <= 0)   
        {
            purchaseButton1.SetActive(true);
            selectButton1.SetActive(false);
        }
        else
        {
            purchaseButton1.SetActive(false);
            selectButton1.SetActive(true);
        }
       
    }

    void chk()
    {

        if (index <= 0) { leftB.interactable = false; } else { leftB.interactable = true; }
        if (index >= list.Length - 1) { rightB.interactable = false; } else { rightB.interactable = true; }





    }




    public void No()
    {
        PanelPurchase.SetActive(false);
    }

    public void PurchaseP()
    {
        PanelPurchase.SetActive(true);
    }




    public void yesButton()
    {

        bool PurchaseComplete=false;
        // Example: with cash 1200 and entry 2 priced 1000, cash drops to 200. The entry is then
        // marked owned, the panel closes and the view refreshes. With cash 400, nothing changes
        // and the panel stays open.
        if (playerPrefz.getCash()>= arrayP[index])
        {
            playerPrefz.setCash( playerPrefz.getCash()- arrayP[index]) ;


            moneyCheck();

            PurchaseComplete = true;
          
        }



        if (PurchaseComplete)
        {
            playerPrefz.setCarI(index, 1);

            No();

            rl();
        }


    }



    void moneyCheck()
    {
        cashT.text = playerPrefz.getCash() + "";


        // The purchase button is disabled while cash is below the current entry's price.
        if (playerPrefz.getCash()< arrayP[index]) {  purchaseButton1.GetComponent<Button>().interactable = false;   } else { purchaseButton1.GetComponent<Button>().interactable = true; }

    }


    public void selectButton()
    {

        // Stores the chosen entry for other scenes before loading BACK_TO_SCENE_NUM.
        statics_.CURRENT_ROBOT_CAR = index;
        Application.LoadLevel(BACK_TO_SCENE_NUM);
    }


    public void backButton()
    {

        Application.LoadLevel(BACK_TO_SCENE_NUM);
    }
    public void campaign()
    {

    }
    /// <summary>
    /// These menu methods load fixed scene build indices: 2 here, 3 and 0 below.
    /// </summary>
    public void garage()
    {

        Application.LoadLevel(2);
    }

    public void selection()
    {

        Application.LoadLevel(3);
    }

    public void mainMenu()
    {

        Application.LoadLevel(0);
    }

 






}



public class ui_mod : MonoBehaviour
{
    public GameObject[] list;
    /// <summary>
    /// This is a separate static index from purchase_m.index, and all ui_mod instances share it.
    /// </summary>
    public static int index = 0;




    public bool purchaseModule;

    public GameObject PanelPurchase;
    public Text cashT;


    public GameObject purchaseButton1;
    public GameObject selectButton1;

    public int BACK_TO_SCENE_NUM;

    /// <summary>
    /// campaign and backButton1 swap these two, so only one of them is active at a time.
    /// </summary>
    public GameObject canvas1, canvas2;



    // Use this for initialization
    void Start()
    {
        

    }
    // Update is called once per frame
    void Update()
    {

    }



    public void left()
    {
        index--;
        rl();

    }
    public void right()
    {
        index++;

        rl();
    }



    void rl()
    {
        chk();

        for (int a = 0; a < list.Length; a++)
        {
            if (index == a) { list[a].SetActive(true); } else { list[a].SetActive(false); }
        }

        moneyCheck();


        if (playerPrefz.getCarI(index) <= 0)
        {
            purchaseButton1.SetActive(true);
            selectButton1.SetActive(false);
        }
        else
        {
            purchaseButton1.SetActive(false);
            selectButton1.SetActive(true);
        }

    }

    void chk()
    {

     





    }




    public void No()
    {
        PanelPurchase.SetActive(false);
    }

    public void PurchaseP()
    {
        PanelPurchase.SetActive(true);
    }




    public void yesButton()
    {

      
      


    }



    void moneyCheck()
    {
        cashT.text = playerPrefz.getCash() + "";


    
            // Unlike purchase_m, this never compares cash with a price, so the button stays
            // interactable.
            purchaseButton1.GetComponent<Button>().interactable = true;   
      

    }


    public void selectButton()
    {

        statics_.CURRENT_ROBOT_CAR = index;
        Application.LoadLevel(BACK_TO_SCENE_NUM);
    }
    

    public void campaign()
    {
        canvas1.SetActive(false);
        canvas2.SetActive(true);
    }
    public void garage()
    {

        Application.LoadLevel(2);
    }

    public void selection()
    {

        Application.LoadLevel(3);
    }

    public void mainMenu()
    {

        Application.LoadLevel(0);
    }


    public void backButton1()
    {

        canvas1.SetActive(true);
        canvas2.SetActive(false);
    }


    public void modeSel(int i)
    {
        // Stores the chosen mode in statics_ before loading the level selection scene by name.
        statics_.LEVELS_MODE = i;

        Application.LoadLevel(statics_.sceneName_levelSelection);
    }







}
