using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
//This is a script where you can cause stuff to happen after a certain period of time.
public class TimeController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; if several exist, the last one to wake is the one other scripts reach.
	/// </summary>
	public static TimeController instance;
	//action type selector.
	[System.Serializable]
	public class action{
		//selector for specific action.
		public enum type{sendMessage, animator, activate, deactivate, enable, disable}
		//selector for which action type sub-category to use.
		public enum subtype{onTrigger, onKeypress}
		public string actionName;
		//~ animator class.
		[System.Serializable]
		public class animator{
			//a class of its own contains the settings that are related to animator functions.
			public bool value;
			public enum type{trigger, boolean}
			public type conditiontype;
			public string conditionName;
			public Animator anim;
		}
		//~ send message class.
		[System.Serializable]
		public class sendMessage{
			//kind of data to send.
			public enum type { Boolean, Integer, Float, String,}
			//settings for the sendMessage function.
			//a class of its own contains the settings that are related to sendMessage functions.
			public string functionName;
			public GameObject otherGameObject;
			public type conditiontype;
			[Space(10)]
			//data types.
			public bool booleanValue;
			public int integerValue;
			public float floatValue;
			public string stringValue;
		}
		//~ activate deactivate class
		[System.Serializable]
		public class activateDeactivate{
			//list of items to either activate or deativate.
			public List<GameObject> gameobjects;
		}
		//~ enable disable class.
		[System.Serializable]
		public class enableDisable{
			//list of scripts to either enable or disable.
			public List<MonoBehaviour> scripts;
		}
		[Space(10)]
		public animator animatorClass;
		public sendMessage sendMessageClass;
		public activateDeactivate activateDeactivateClass;
		public enableDisable enableDisableClass;
		[Space(10)]
		public type triggerType;
	}
	//contains a list of class for all the actions to be taken.
	public List<action> actions;
	//~ time variables.
	//settings for time variables to determine when to trigger actions.
	[Space(10)]
	public float maxTime;
	public float remainingTime;
	[Space(10)]
	public Text timeText;
	public bool timeUp;
	//void called before start.
	void Awake(){
		instance = this;
		// Clears the label until the first tick writes the count.
		if(timeText){
			timeText.text = " ";
		}
	}
	// void at initialization frame.
	void Start(){
		// Invoked by method name, so renaming timer also means changing the CancelInvoke call in
		// reset. The first tick comes one second after Start, then one every second.
		InvokeRepeating ("timer", 1f, 1f);
	}
	void Update(){
	}
	//a timer function
	void timer(){
		//time cut.
		if(timeUp && !inGameUiManager.instance.gameOver && !inGameUiManager.instance.win && !inGameUiManager.instance.paused){
			print ("Invoke Repeating Canceled.");
			//inGameUiManager <- level lose condition.
			inGameUiManager.instance.showLosePanel(true);
			// Freezing time stops play behind the lose panel; reset sets the scale back to 1.
			Time.timeScale = 0f;
			// With no argument this cancels every pending Invoke on this component, not only
			// timer.
			CancelInvoke();
		}
		// The countdown runs after the lose check above, so the tick that reaches zero only fires
		// the actions and the lose panel waits for the next tick. It pauses while the objective
		// panel is open and stops once the level is lost or won.
		if(!inGameUiManager.instance.objectivePanel.activeSelf && 
			!timeUp && 
			!inGameUiManager.instance.gameOver &&
			!inGameUiManager.instance.win){
			//time update.
			remainingTime -= 1;
			//time.
			remainingTime = Mathf.Clamp(remainingTime,0,maxTime);
			if(timeText){
				if(!timeText.enabled){
					timeText.enabled = true;
				}
				timeText.text = remainingTime.ToString()+" / "+ maxTime.ToString();
			} 
			// Setting timeUp right after performTask blocks this branch, so the actions fire once
			// per countdown.
			if(remainingTime <= 0){
				performTask();
				timeUp = true;
			}
		}
	}
	//trigger this when time reaches zero.
	//goes through the list of actions taken.
	void performTask(){
		// Actions run in list order; each reads only the settings class that matches its
		// triggerType, so the others may stay empty.
		for(int index = 0; index < actions.Count;index++){
			switch(actions[index].triggerType){
				case action.type.animator:
				//an animator will do her job.
				Animator animatorObject = actions[index].animatorClass.anim;
				switch(actions[index].animatorClass.conditiontype){
				case action.animator.type.boolean:
					animatorObject.SetBool(actions[index].animatorClass.conditionName,actions[index].animatorClass.value);
					break;
				case action.animator.type.trigger:
					animatorObject.SetTrigger(actions[index].animatorClass.conditionName);
					break;
				}
				break;
			case action.type.sendMessage:
				//a message will be delivered.
				GameObject gameobjectSendTo = actions[index].sendMessageClass.otherGameObject;

				switch(actions[index].sendMessageClass.conditiontype){
					case action.sendMessage.type.Boolean:
					// DontRequireReceiver lets the message go unanswered without an error when the
					// target has no such method.
					gameobjectSendTo.SendMessage (
						actions[index].sendMessageClass.functionName,
						actions[index].sendMessageClass.booleanValue,
						SendMessageOptions.DontRequireReceiver);
						break;
					case action.sendMessage.type.Integer:
					gameobjectSendTo.SendMessage (
						actions[index].sendMessageClass.functionName,
						actions[index].sendMessageClass.integerValue,
						SendMessageOptions.DontRequireReceiver);
						break;
					case action.sendMessage.type.Float:
					gameobjectSendTo.SendMessage (
						actions[index].sendMessageClass.functionName,
						actions[index].sendMessageClass.floatValue,
						SendMessageOptions.DontRequireReceiver);
						break;
					case action.sendMessage.type.String:
					gameobjectSendTo.SendMessage (
						actions[index].sendMessageClass.functionName,
						actions[index].sendMessageClass.stringValue,
						SendMessageOptions.DontRequireReceiver);
						break;
				}
				break;
			case action.type.activate:
				perform (actions[index].activateDeactivateClass.gameobjects,true);
				break;
			case action.type.deactivate:
				perform (actions[index].activateDeactivateClass.gameobjects,false);
				break;
			case action.type.enable:
				perform (actions[index].enableDisableClass.scripts,true);
				break;
			case action.type.disable:
				perform (actions[index].enableDisableClass.scripts,false);
				break;
			}
		}
	}

	/// <summary>
	/// The list must not be null, and every entry is dereferenced, so an empty slot throws.
	/// </summary>
	void perform(List<GameObject> targets, bool value){
		for(var i = 0; i < targets.Count; i++) {
			targets [i].SetActive (value);
		}
	}

	/// <summary>
	/// Same rule as the GameObject overload, applied to script enable flags.
	/// </summary>
	void perform(List<MonoBehaviour> targets, bool value){
		for(var i = 0; i < targets.Count; i++) {
			targets [i].enabled = value;
		}
	}
	//resetting time.
	public void reset(){
		// Restarts the level clock: refills player and vehicle health, hides the lose and
		// rewarded-video panels and unfreezes time.
		if (FindObjectOfType<playerHealth> () != null) {
			playerHealth health = FindObjectOfType<playerHealth>();
			health.currentHealth = health.maxHealth;
		}
		if(FindObjectOfType<vehicleHealth>() != null){
			vehicleHealth vhealth = FindObjectOfType<vehicleHealth>();
			vhealth.increaseHealth();
		}
		inGameUiManager.instance.showLosePanel (false);
		inGameUiManager.instance.showGameOverRewardedVideoPanel(false);
		Time.timeScale = 1f;
		// Cancelling before restarting keeps a single repeating timer; two would count down two
		// seconds each second.
		CancelInvoke("timer");
		// The restart always begins from maxTime, whatever remainingTime was set to in the
		// inspector.
		remainingTime = maxTime;
		if(timeText){
			timeText.text = remainingTime.ToString()+" / "+ maxTime.ToString();
		} 
		timeUp = false;
		InvokeRepeating ("timer", 1f, 1f);
		print ("Time Reset.");
	}
}
