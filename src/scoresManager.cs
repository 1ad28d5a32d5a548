/*
 * Counts scores toward scoresToWin and, on the call that first reaches it, runs a list of actions
 * set up in the inspector. Each action's triggerType picks which of its nested settings is used:
 * an Animator bool or trigger, a SendMessage to listed objects, activating or deactivating
 * objects, or enabling or disabling scripts. The other settings on that action are ignored.
 * Actions run in list order within a single call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class scoresManager : MonoBehaviour {

	public static scoresManager instance;
	[System.Serializable]
	public class action{

		public string actionName;
	
		//_________________ Animator Class _________________ 
		[Space(10)]
		public animator animatorClass;

		[System.Serializable]
		public class animator{
			/// <summary>
			/// Used only for the boolean condition type; a trigger ignores it.
			/// </summary>
			public bool value;
			public enum type{trigger,boolean}
			public type conditiontype;
			public string conditionName;
			public Animator anim;
		}

		//_________________ Send Message Class _________________ 
		public sendMessage sendMessageClass;

		[System.Serializable]
		public class sendMessage{
			public string functionName;
			public List<go> otherGameObject;

			[System.Serializable]
			public class go{
				public string targetObjectName;
				public GameObject otherGameObject;
			}
		}
		//_________________ Activator class _________________ 
		public activateDeactivate activateDeactivateClass;

		[System.Serializable]
		public class activateDeactivate{
			public List <GameObject> gameobjects;
		}
		//_________________ Enable Disable class _________________
		public enableDisable enableDisableClass;

		[System.Serializable]
		public class enableDisable {
			public List <MonoBehaviour> scripts;
		}

		[Space(10)]
		public type triggerType;

		public enum subtype{onTrigger,onKeypress}

		public enum type{sendMessage,animator,activate,deactivate,enable,disable}
	}
	public List <action> actions;
	[Space(10)]
	public int scoresToWin;
	public int currentScores;
	[Space(10)]
	public Text scoresText;
	public bool completed;
	private void Awake(){
		instance = this;
		Time.timeScale = 1;
	}
	public void increaseScore(){
		// Calls past scoresToWin change nothing but the text.
		if (currentScores < scoresToWin) {
			currentScores++;
		}

		// The count stays at scoresToWin; completed keeps the actions to the call that reaches it.
		if (currentScores == scoresToWin && !completed) {
			completed = true;
			performTask ();
		}

		if (scoresText) {
			scoresText.text = currentScores + " / " + scoresToWin;
		}
	}
	/// <summary>
	/// Called only from increaseScore behind the completed check, so the actions run once unless
	/// completed is cleared from outside.
	/// </summary>
	void performTask(){
		for (int i = 0; i < actions.Count; i++) {
			switch (actions [i].triggerType) {
				
			case action.type.animator:

				//Get Animator
				Animator targetAnimator = actions [i].animatorClass.anim;
				//Get Type
				switch (actions [i].animatorClass.conditiontype) {
					
				case action.animator.type.boolean:
					targetAnimator.SetBool (actions [i].animatorClass.conditionName, actions [i].animatorClass.value);
					break;
					
				case action.animator.type.trigger:
					targetAnimator.SetTrigger (actions [i].animatorClass.conditionName);
					break;
				}
				break;

			case action.type.sendMessage:
				{
					print ("Executing SendMessage Action(s)...");
				}

                for (int j = 0; j < actions[i].sendMessageClass.otherGameObject.Count; j++)
                {
                    // targetObjectName is only used for the log line; the GameObject field is what
                    // receives the message.
                    GameObject target = actions[i].sendMessageClass.otherGameObject[j].otherGameObject;
                    // DontRequireReceiver lets objects without a matching method pass without an
                    // error. The message carries no argument.
                    target.SendMessage(actions[i].sendMessageClass.functionName, SendMessageOptions.DontRequireReceiver);
                    {
                        print("Sending messages to: " + actions[i].sendMessageClass.otherGameObject[j].targetObjectName);
                    }
                }
                break;
            

                case action.type.activate:
				perform (actions [i].activateDeactivateClass.gameobjects,true);
				break;

			case action.type.deactivate:
				perform (actions [i].activateDeactivateClass.gameobjects,false);
				break;
				
			case action.type.enable:
				perform (actions [i].enableDisableClass.scripts,true);
				break;
				
			case action.type.disable:
				perform (actions [i].enableDisableClass.scripts,false);
				break;
			}
		}
	}
	/// <summary>
	/// This overload turns whole objects on or off with SetActive. The MonoBehaviour overload below
	/// only switches the listed scripts' enabled flag and leaves their objects active.
	/// </summary>
	void perform (List <GameObject> targets, bool value){
		for (int i = 0; i < targets.Count; i++) {
			targets[i].SetActive (value);
		}
	}
	void perform(List <MonoBehaviour> targets, bool value){
		for (int i = 0; i < targets.Count; i++) {
			targets[i].enabled = value;
		}
	}
	/// <summary>
	/// Cancels pending timer calls so a reset does not stack repeats, then calls timer after one
	/// second and every second after that.
	/// </summary>
	public void reset(){
		CancelInvoke ("timer");
		InvokeRepeating ("timer", 1, 1);
		{
			print ("Time Reset.");
		}
	}
}
