/*
 * Maps input keys to animator parameters. Each frame it scans playState and, on the release of an
 * entry's key as read through CF2Input, sets that entry's named parameter as a bool, trigger, int
 * or float according to its Type. enableDisableHitbox flips an entry's hitbox collider by list
 * index and, when turning it on, plays the entry's particle effect at its particlePosition.
 */
using System.Collections.Generic;
using UnityEngine;
using ControlFreak2;

public class playerCombat : MonoBehaviour
{
    [System.Serializable]
    public class playable
    {
        public string name;
        [Space(10)]
        public type Type;
        public enum type
        {
            boolean,
            trigger,
            floatValue,
            integerValue
        }
        public KeyCode key;
        [Space(10)]
        public string parameterName;
        public bool boolean;
        public int integerValue;
        public float floatValue;
        [Space(10)]
        public SphereCollider hitbox;
        [Space(10)]
        public ParticleSystem particleEffect;
        public Transform particlePosition;
    }
    public List<playable> playState;
    public Animator anim;

    private void Start()
    {
    }

    private void Update()
    {
        for (int i = 0; i < playState.Count; i++)
        {
            // GetKeyUp is true only on the frame the key is released, so holding a key sets the
            // parameter once.
            if (CF2Input.GetKeyUp(playState[i].key))
            {
                switch (playState[i].Type)
                {
                    case playable.type.boolean:
                        // The bool is always set to the entry's stored value, so a boolean entry
                        // sets its parameter to that one value each time and never toggles it.
                        anim.SetBool(playState[i].parameterName, playState[i].boolean);
                        break;
                    case playable.type.trigger:
                        anim.SetTrigger(playState[i].parameterName);
                        break;
                    case playable.type.integerValue:
                        anim.SetInteger(playState[i].parameterName, playState[i].integerValue);
                        break;
                    case playable.type.floatValue:
                        anim.SetFloat(playState[i].parameterName, playState[i].floatValue);
                        break;
                    default:
                        break;
                }
            }
            if (i == playState.Count)
            {
                i = 0;
                print("index set to zero.");
            }
        }
    }

    //enable or disable hitbox state:
    public void enableDisableHitbox(int i)
    {
        print("Hitbox de/act/ivated");
        // Toggles rather than sets, so calls must come in on and off pairs; an odd number of calls
        // leaves the hitbox in the opposite state.
        playState[i].hitbox.enabled = !playState[i].hitbox.enabled;
        // The effect is started only on the enabling half of the toggle; disabling the hitbox does
        // not stop an effect that is playing.
        if (playState[i].particleEffect)
        {
            if (playState[i].hitbox.enabled)
            {
                if (playState[i].particlePosition)
                {
                    playState[i].particleEffect.transform.position = playState[i].particlePosition.position;
                }
                playState[i].particleEffect.Play();
            }
        }
    }
}
