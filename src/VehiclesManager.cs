using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Play-scene counterpart of VehicleSelection. It reads the same PlayerPrefs keys to show the
/// chosen vehicle, paint and weapon, and never changes cash or vehicle ownership.
/// </summary>
public class VehiclesManager : MonoBehaviour {
	public int selectedVehicle;
	//the vehicle for selection are stored here.
	[System.Serializable]
	public class vehicle{
		public string name;
		public GameObject vehicleObject;

		[Space(10)]
		public List<Renderer> vehicleBody;

		public Material mat;
		public Material originalMat;
		public int colorIndex;
		public Color chosenColor;

		[Header("Weapon Attachments")]
		public List<weapon> weapons;
		public int lastUsedWeaponIndex;
		public string lastUsedWeaponString;

		[System.Serializable]
		public class weapon{
			public string name;
			public string state;

			[Space(10)]
			public bool selected;

			[Space(10)]
			public GameObject weaponObject;
		}
	}

	[Space(10)]
	public List<vehicle> vehicles;

	[Space(10)]
	public List<Color> paintJobs;
	public string lastSelectedColor;
	public int selectedColor;

	/// <summary>
	/// This must equal the garage's lastSelectedVehicle key; otherwise the saved choice is not
	/// found and vehicle 0 is shown.
	/// </summary>
	public string lastSelectedVehicle = "Selected Vehicle";
	// Use this for initialization
	void Start () {
		initialize ();
		initializeWeapons ();
	}
	//initializing the vehicles.
	void initialize(){
		selectedVehicle = PlayerPrefs.GetInt (lastSelectedVehicle);
		selectedColor = PlayerPrefs.GetInt (lastSelectedColor);
		for(int index = 0; index < vehicles.Count; index++){
			// Only the saved vehicle is switched on; the rest keep their scene state.
			if(index == selectedVehicle){
				vehicles [index].vehicleObject.SetActive (true);
			}
		}

		//painting vehicle.
		//iterate vehicles.
		for(int vehicle = 0; vehicle < vehicles.Count;vehicle++) {
			// originalMat keeps the asset for the name match below; mat becomes the tinted copy
			// only after the renderers are collected.
			vehicles [vehicle].originalMat = vehicles [vehicle].mat;
			//create a separate material.
			Material material = Instantiate (vehicles [vehicle].mat);
			// A missing color key reads 0, so paintJobs needs at least one entry, and a saved
			// index must stay below its count.
			material.color = vehicles [vehicle].chosenColor = paintJobs [PlayerPrefs.GetInt (vehicles [vehicle].name + "/color")];
			//iterate body.
			for (int body = 0; body < vehicles[vehicle].vehicleObject.GetComponentsInChildren<Renderer>(true).Length; body++) {
				if (vehicles[vehicle].vehicleObject.GetComponentsInChildren<Renderer>(true)[body].sharedMaterials.ToList().Contains(vehicles [vehicle].mat)) {
					vehicles [vehicle].vehicleBody.Add(vehicles[vehicle].vehicleObject.GetComponentsInChildren<Renderer>(true)[body]);
				}
			}

			//apply material.
			vehicles [vehicle].mat = material;
		}
		//loop again asset in body to set new material.
		//this approach is used since the code, 'vehicles [vehicle].vehicleBody [body].materials'
		//doesn't override the existing materials, thus... only changes the shared materials,
		//with a 'hard mechanical reset', if any instance is used for the project...
		//the 'reset' wouldn't help the 'sharedMaterials'.
		//so we take the material needed to be changed,
		//into a new pool/cachePool (eg:vehicles to alter) and then create a seperate mechanism, property, to 
		//change the color and store the material in the same pool/cachePool, thus we then
		//loop through the vehicle body and sort out the 'targeted objects' with a material and just
		//change it or set it using GET INSTANCE.
		for(int vehicle = 0; vehicle < vehicles.Count;vehicle++) {
			for(int body = 0; body < vehicles[vehicle].vehicleBody.Count; body++) {
				for(int material = 0; material < vehicles[vehicle].vehicleBody [body].sharedMaterials.Length; material++) {
					//if material found in body of vehicle.
					if(vehicles[vehicle].vehicleBody[body].sharedMaterials[material].name == vehicles[vehicle].originalMat.name) {
						print ("Material Found.");
						Material[] newMaterials = vehicles[vehicle].vehicleBody [body].sharedMaterials;
						newMaterials [material] = vehicles [vehicle].mat;
						vehicles [vehicle].vehicleBody[body].materials = newMaterials;
					}
				}
			}
		}
	}

	void initializeWeapons(){
		for(int vehicle = 0; vehicle < vehicles.Count; vehicle++) {
			for(int index = 0; index < vehicles[vehicle].weapons.Count; index++){
				if (PlayerPrefs.HasKey (vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name)) {
					print ("String against: "+ vehicles [vehicle].weapons [index].name + " Found.");
					if (PlayerPrefs.GetString (vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name) == "purchased") {
						print ("String against: "+vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name + " is purchased.");
						vehicles [vehicle].weapons [index].state = "purchased";
						// Only the purchased weapon whose index equals the saved choice is
						// switched on; the others keep their scene state. A missing choice reads
						// 0.
						if (index == PlayerPrefs.GetInt (vehicles [vehicle].name + "/last selected weapon/")) {
							print ("String against: "+vehicles [vehicle].name + "/last selected weapon/" + vehicles [vehicle].weapons [index].name + " was last selected.");
							vehicles [vehicle].lastUsedWeaponString = vehicles [vehicle].name + "/last selected weapon/" + vehicles [vehicle].weapons [index].name;
							vehicles [vehicle].lastUsedWeaponIndex = index;
							vehicles [vehicle].weapons [index].weaponObject.SetActive (true);
							vehicles [vehicle].weapons [index].selected = true;
						}
					}
				} else {
					// A missing key is written with the inspector state.
					print ("String against: "+ vehicles [vehicle].weapons [index].name + " is created.");
					PlayerPrefs.SetString (vehicles [vehicle].name + "/weapon/" + vehicles [vehicle].weapons [index].name, vehicles [vehicle].weapons [index].state);
				}
			}
		}
	}
}
