using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

/// <summary>
/// Garage controller. Purchases, paint and weapon choices are saved in PlayerPrefs under keys built
/// from vehicle and weapon names, so names must be unique and match the VehiclesManager list.
/// </summary>
public class VehicleSelection : MonoBehaviour {
	public static VehicleSelection instance;
	public List<vehicle> vehicles;
	//--
	[Header("Paint Parameters")]
	public int paintCost;
	public List<Color> paintJobs;
	[Space(10)]
	public string lastSelectedVehicle;
	public int selectedVehicle;
	public string lastSelectedColor;
	public int selectedColor;

	[Serializable]
	public class vehicle{
		public string name;

		public string state;

		[Space(10)]
		public int amount;

		[Space(10)]
		public bool purchased;
		public bool selected;

		[Space(10)]
		public List<Renderer> vehicleBody;

		public Material mat;
		public Material originalMat;
		public int colorIndex;
		public Color chosenColor;

		[Space(10)]
		public GameObject vehicleObject;

		[Header("Weapon Attachments")]
		public List<weapon> weapons;
		public int lastUsedWeaponIndex;
		public string lastUsedWeaponString;

		[Serializable]
		public class weapon{
			public string name;

			public string state;

			[Space(10)]
			public int amount;

			[Space(10)]
			public bool purchased;
			public bool selected;

			[Space(10)]
			public GameObject weaponObject;
		}
	}
	//--
	[Space(10),Header("Cash Parameters")]
	public int totalCash;
	public string cashString;
	[Space(10)]
	public Text cashText;

	[Space(10)]
	public int currentIndex;
	[Space(10)]
	public Button selectButton;
	public Button purchaseButton;

	[Header("Test Purposes:")]
	public bool removePrefs;
	int pickedWeaponIndex;
	[Space(10)]
	public List<Button> weaponButtons;
	public Button weaponPurchaseButton;
	public Button weaponSelectButton;

	[Space(10)]
	public Text productName;
	public Text productCost;
	[Space(10)]
	public int cashReward = 1000;
	//--
	void Awake() {
		instance = this;

		// Wipes every saved key before loading, so coins go back to the starting grant and all
		// purchases are lost.
		if(removePrefs) {
			PlayerPrefs.DeleteAll();
		}

		// initialize runs first and ends by setting the buttons for the restored vehicle.
		initialize ();
		initializeWeapons ();
	}

	// Use this for initialization
	void Start() {
	}

	void initialize(){
		// GetInt returns 0 for a missing key, so a first run shows vehicle 0.
		selectedVehicle = PlayerPrefs.GetInt (lastSelectedVehicle);
		selectedColor = PlayerPrefs.GetInt (lastSelectedColor);

		//~ cash from coins in game.
		if(PlayerPrefs.HasKey(cashString)){
			totalCash = PlayerPrefs.GetInt (cashString);
		} else {
			// The first launch grants 10000 coins and saves them, so later launches read the key
			// instead.
			totalCash = 10000;
			PlayerPrefs.SetInt (cashString,totalCash);
		}
		cashText.text = totalCash.ToString ();
		//vehicles initialization.
		//initialize last selected vehicle.
		for(int index = 0; index < vehicles.Count; index++){
			if(index == selectedVehicle){
				currentIndex = index;
				vehicles[index].vehicleObject.SetActive (true);
				vehicles [index].selected = true;
				productName.text = vehicles [index].name;
				productCost.text = vehicles [index].amount.ToString();
			}
		}

		for(int index = 0; index < vehicles.Count; index++){
			// originalMat keeps the asset, because mat is swapped below for an instanced copy
			// tinted from the saved color index. A missing color key reads 0, so paintJobs needs
			// at least one entry.
			vehicles [index].originalMat = vehicles [index].mat;
			//check if purchased.
			if(PlayerPrefs.HasKey(vehicles[index].name)){
				// Only the exact string "purchased" unlocks the vehicle; any other stored value
				// leaves the inspector purchased flag as it is.
				if(PlayerPrefs.GetString(vehicles[index].name) == "purchased"){
					vehicles [index].state = "purchased";
					vehicles [index].purchased = true;
				}
			} else {
				//if not purchased, create a key for this vehicle.
				PlayerPrefs.SetString (vehicles [index].name, vehicles [index].state);
			}
			//painting
			//we first create an instanced material for all the mentioned vehicles above.
			//i'll then append, association those materials to the specified material
			//of the mentioned vehicle, in material list.


			//we associate material into a newly created instanced material.
			Material material = Instantiate (vehicles [index].mat);
			//we then color said material from the instaned list, preserving, original color.
			material.color = vehicles [index].chosenColor = paintJobs [PlayerPrefs.GetInt (vehicles [index].name + "/color")];
			//we then sort out where are we going to get the material paintjob.
			for (int i = 0; i < vehicles[index].vehicleObject.GetComponentsInChildren<Renderer>(true).Length; i++) {
				//we loop through the list of the mentioned objects, picking out the renderers.
				//from the renderers we pick out some recogonizable material and append
				//said material to the body of the car in the i-loop.
				//then we initialize the paintjob changer from the instanced list.
				if (vehicles[index].vehicleObject.GetComponentsInChildren<Renderer>(true)[i].sharedMaterials.ToList().Contains(vehicles [index].mat)) {
					// Only renderers whose shared materials contain the asset join vehicleBody,
					// inactive children included. The Contains test needs mat to still be the
					// asset, so mat is swapped only after this loop.
					vehicles [index].vehicleBody.Add(vehicles[index].vehicleObject.GetComponentsInChildren<Renderer>(true)[i]);
				}
			}
			//we then set the new instanced material.
			vehicles [index].mat = material;
		}

		for(int vehicle = 0; vehicle < vehicles.Count;vehicle++) {
			//~ 'painting' approach to change paintjob.
			for(int body = 0; body < vehicles[vehicle].vehicleBody.Count; body++) {
				for(int material = 0; material < vehicles[vehicle].vehicleBody [body].sharedMaterials.Length; material++) {
					//if material found in body of vehicle.
					if(vehicles[vehicle].vehicleBody[body].sharedMaterials[material].name == vehicles[vehicle].originalMat.name) {
						print ("Material Found.");
						//target the 'sharedmaterial array' in the vehicle body.
						Material[] newMaterials = vehicles[vehicle].vehicleBody [body].sharedMaterials;
						//now after we found out the target, 'newMaterials'
						//override the specific index with our new material found from
						//the vehicle in it's original mat pool. Now we could target it with 'material.'.
						newMaterials [material] = vehicles [vehicle].mat;
						//override all the material from the body of the vehicle.
						//as in, substituting them with a new material.
						vehicles [vehicle].vehicleBody[body].materials = newMaterials;
					}
				}
			}
		}
		updateButtons ();
	}

	//this function call feeds off of the buttons ref to it through the unity engine.
	//this buys the vehicle.
	public void purchase(){
		// Buys the displayed vehicle when cash covers its amount: 10000 coins and a cost of 2500
		// leave 7500. Balance, ownership and the new selection are saved at once. When cash is
		// short, the rewarded-video panel is offered instead.
		for(int index = 0; index < vehicles.Count;index++){
			if(!vehicles[currentIndex].purchased){
				//player >= playerCost;
				if( totalCash - vehicles[currentIndex].amount >= 0){
					//reduce the player total amount.
					totalCash -= vehicles[currentIndex].amount;
					//update the UI component for player cash.
					cashText.text = totalCash.ToString();
					//save that cash.
					PlayerPrefs.SetInt (cashString,totalCash);
					//unlock the vehicle.
					vehicles[currentIndex].purchased = true;
					// initialize tests for this exact string when loading.
					vehicles [currentIndex].state = "purchased";
					//selected index.
					selectedVehicle = currentIndex;
					//set last selected vehicle.
					PlayerPrefs.SetInt (lastSelectedVehicle, selectedVehicle);
					//set vehicle as purchased and unlocked.
					PlayerPrefs.SetString (vehicles [currentIndex].name, vehicles [currentIndex].state);
					//select vehicle.
					vehicles[currentIndex].selected = true;
				} else {
					//offer a rewarded video.
					garageMenuController.instance.showWatchVideoPanel(true);
					print ("Transaction declined, insufficent funds.");
				}
			}
			if(vehicles[currentIndex].purchased){
				vehicles[index].selected = index == selectedVehicle;
			}
		}
		updateButtons ();
	}

	public void selectVehicle(){
		//to select the vehicle, it should be purchased first and in the iteration
		//of index of the vehicle, where it is selected, otherwise it should be de-selected.
		for(int index = 0; index < vehicles.Count; index++){
			// Only a purchased vehicle that is not already selected becomes selected and is saved;
			// every other vehicle is cleared.
			if(index == currentIndex){
				if(vehicles[currentIndex].purchased && !vehicles[currentIndex].selected){
					selectedVehicle = index;
					PlayerPrefs.SetInt (lastSelectedVehicle, selectedVehicle);
					vehicles[currentIndex].selected = true;
				}
			} else {
				vehicles[index].selected = false;
			}
		}
		updateButtons ();
	}
	//may the button to be used to move to the next vehicle.
	public void NextVehicle(){
		//disable existing vehicle.
		vehicles [currentIndex].vehicleObject.SetActive (false);

		// Wraps around: with 3 vehicles, index 2 goes to 0.
		currentIndex += 1;
		if(currentIndex >= vehicles.Count) {
			currentIndex = 0;
		}
		//may enable the next vehicle.
		productName.text = vehicles [currentIndex].name;
		productCost.text = vehicles [currentIndex].amount.ToString() + " Coins";
		vehicles [currentIndex].vehicleObject.SetActive (true);
		updateButtons ();
	}
	//may the button to be used to move to the previous vehicle.
	public void PreviousVehicle(){
		vehicles [currentIndex].vehicleObject.SetActive (false);

		// Wraps around: with 3 vehicles, index 0 goes to 2.
		currentIndex -= 1;
		if(currentIndex < 0){
			currentIndex = vehicles.Count - 1;
		}
		productName.text = vehicles [currentIndex].name;
		productCost.text = vehicles [currentIndex].amount.ToString() + " Coins";
		vehicles [currentIndex].vehicleObject.SetActive (true);
		updateButtons ();
	}

	void updateButtons(){
		// A weapon picked before is no pick for the vehicle now shown.
		pickedWeaponIndex = -1;
		// Purchased and unselected enables only Select; purchased and selected disables both
		// buttons.
		if (vehicles [currentIndex].purchased && !vehicles [currentIndex].selected) {
			purchaseButton.interactable = false;	
			selectButton.interactable = true;	
		} else if (vehicles[currentIndex].purchased && vehicles[currentIndex].selected){
			purchaseButton.interactable = false;
			selectButton.interactable = false;
		} else {
			purchaseButton.interactable = true;
			selectButton.interactable = false;
		}

		// All weapon buttons are hidden, then one is shown per weapon of the displayed vehicle, so
		// weaponButtons needs as many entries as the largest weapon list.
		for(int record = 0; record < weaponButtons.Count; record++){
			weaponButtons [record].gameObject.SetActive (false);
		}
		for(int index = 0; index < vehicles[currentIndex].weapons.Count;index++){
			weaponButtons [index].gameObject.SetActive (true);
		}
	}

	//these 2 button events are triggered by the unity engine.
	//colour pick to be applied.
	public void selectColor(int index){
		// Painting requires ownership, and index must lie within paintJobs.
		if (!vehicles [currentIndex].purchased) {
			print ("Vehicle needs to be purchased before applying paintjob.");
			return;
		}
		//--
		if(vehicles[currentIndex].chosenColor != paintJobs[index]){
			// Picking the current color is free. A new color costs paintCost: 500 coins and a cost
			// of 200 leave 300.
			if(totalCash - paintCost >= 0){
				// Every body renderer holds this one instanced material, so a single color change
				// repaints them all.
				vehicles[currentIndex].mat.color = vehicles[currentIndex].chosenColor = paintJobs[index];
				vehicles[currentIndex].colorIndex = index;
				// Both initialize methods read the name+"/color" key at load.
				PlayerPrefs.SetInt (vehicles[currentIndex].name+"/color", index);

				totalCash -= paintCost;
				cashText.text = totalCash.ToString();
				PlayerPrefs.SetInt (cashString,totalCash);
			} else {
				garageMenuController.instance.showWatchVideoPanel(true);
				print ("Paint Job Failed, Insufficent Funds.");
			}
		}
	}
	//weapon pick.
	public void pickWeapon(int index){
		// The index is kept even when the vehicle is not owned; purchaseWeapon and selectWeapon
		// act on it.
		pickedWeaponIndex = index;
		if (!vehicles [currentIndex].purchased) {
			print ("Vehicle Needs To Be Purchased Before Weapon Purchase.");
			return;
		}
		//--
		if(index < vehicles[currentIndex].weapons.Count){
			// The picked weapon is shown as a preview, and the vehicle's other weapon objects are
			// hidden.
			for(int weapon = 0; weapon < vehicles[currentIndex].weapons.Count; weapon++){
				if(weapon == index){
					if(vehicles[currentIndex].weapons[index].weaponObject.activeSelf) {
					} else {
						vehicles[currentIndex].weapons[index].weaponObject.SetActive (true);
					}
					productName.text = vehicles [currentIndex].weapons [weapon].name;
					productCost.text = vehicles[currentIndex].weapons[weapon].amount.ToString() + " Coins";
				} else{
					vehicles[currentIndex].weapons[weapon].weaponObject.SetActive (false);
				}
			}
		}
	}

	//select weapon part to buy.
	public void purchaseWeapon(){
		// Acts on the weapon last passed to pickWeapon since the vehicle was shown.
		int index = pickedWeaponIndex;
		if(index >= 0 && vehicles[currentIndex].purchased && !vehicles[currentIndex].weapons[index].purchased){
			//player >= player cost;
			if(totalCash - vehicles[currentIndex].weapons[index].amount >=0){
				//reduce the player total amount.
				totalCash -= vehicles[currentIndex].weapons[index].amount;
				//update the UI component for player cash.
				cashText.text = totalCash.ToString();
				//save that cash.
				PlayerPrefs.SetInt (cashString,totalCash);
				//unlock the weapon.
				vehicles[currentIndex].weapons[index].purchased = true;
				// The key format name/weapon/weaponName matches what both initializeWeapons
				// methods read.
				vehicles [currentIndex].weapons [index].state = "purchased";
				//set weapon as purchased and unlocked.
				PlayerPrefs.SetString (vehicles [currentIndex].name +"/weapon/"+vehicles [currentIndex].weapons [index].name, vehicles [currentIndex].weapons [index].state);
				print ("Weapon purchase, confirmed.");
			} else {
				garageMenuController.instance.showWatchVideoPanel(true);
			}
		}
	}

	//select weapon to enable.
	public void selectWeapon(){
		int index = pickedWeaponIndex;
		if(index >= 0 && vehicles[currentIndex].purchased && vehicles[currentIndex].weapons[index].purchased && !vehicles[currentIndex].weapons[index].selected){
			vehicles [currentIndex].weapons [vehicles [currentIndex].lastUsedWeaponIndex].selected = false;
			vehicles [currentIndex].weapons [index].selected = true;
			vehicles [currentIndex].lastUsedWeaponIndex = index;
			vehicles [currentIndex].lastUsedWeaponString = vehicles [currentIndex].name + "/last selected weapon/" + vehicles [currentIndex].weapons [index].name;
			// Only the index is saved, under name/last selected weapon/; lastUsedWeaponString
			// stays in memory.
			PlayerPrefs.SetInt (vehicles [currentIndex].name + "/last selected weapon/", index);
		}
	}

	public void initializeWeapons(){
		// A purchased weapon is shown only when its index equals the saved choice. A missing
		// choice reads 0, so weapon 0 counts as selected when nothing was saved.
		for(int vehicle = 0; vehicle < vehicles.Count; vehicle++) {
			for(int index = 0; index < vehicles[vehicle].weapons.Count; index++){
				if (PlayerPrefs.HasKey (vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name)) {
					print ("String against: "+ vehicles [vehicle].weapons [index].name + " Found.");
					if (PlayerPrefs.GetString(vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name) == "purchased") {
						print ("String against: "+vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name + " is purchased.");
						vehicles [vehicle].weapons [index].state = "purchased";
						vehicles [vehicle].weapons [index].purchased = true;
						if (index == PlayerPrefs.GetInt (vehicles [vehicle].name + "/last selected weapon/")) {
							print ("String against: "+vehicles [vehicle].name + "/last selected weapon/" + vehicles [vehicle].weapons [index].name + " was last selected.");
							vehicles [vehicle].lastUsedWeaponString = vehicles [vehicle].name + "/last selected weapon/" + vehicles [vehicle].weapons [index].name;
							vehicles [vehicle].lastUsedWeaponIndex = index;
							vehicles [vehicle].weapons [index].weaponObject.SetActive (true);
							vehicles [vehicle].weapons [index].selected = true;
						} else {
							//purchased but not the last selected weapon, disabled.
							vehicles [vehicle].weapons [index].weaponObject.SetActive (false);
						}
					} else {
						vehicles [vehicle].weapons [index].weaponObject.SetActive (false);
					}
				} else {
					// A missing key is written with the inspector state, and the weapon object is
					// left untouched.
					print ("String against: "+ vehicles [vehicle].weapons [index].name + " is created.");
					PlayerPrefs.SetString (vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name, vehicles [vehicle].weapons [index].state);
				}
			}
		}
	}

	public void Return(string scenename){
		Application.LoadLevel (scenename);
	}
	public void Return(int sceneIndex){
		Application.LoadLevel (sceneIndex);
	}

	public void currentProductInfo(){
		productName.text = vehicles [currentIndex].name;
		productCost.text = vehicles [currentIndex].amount.ToString() + " Coins";
	}

	public void reward(){
		// Adds cashReward (1000 by default) after the rewarded video, saves the balance and closes
		// the offer panel.
		totalCash += cashReward;
		cashText.text = totalCash.ToString ();
		PlayerPrefs.SetInt (cashString, totalCash);
		garageMenuController.instance.showWatchVideoPanel (false);
	}
}
