/*
 * Starts a camera shake animation on request and clears the shake flag once the given time passes
 * or the fighting game finishes.
 */
using UnityEngine;

public class CharacterCameraTarget : MonoBehaviour {
    Animator anim;
    float timer;

    bool b_inShaking;
		
	void Awake ()
    {
        anim = GetComponent<Animator>();
        b_inShaking = false;
	}

    public void PlayShakeAnim(string name,float time)
    {
        anim.Play(0);
        timer = Time.time + time;
        b_inShaking = true;
    }
	
	void Update ()
    {
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
        {
            anim.enabled = false;
            b_inShaking = false;
            timer = 0;
            return;
        }
        
        // A timer of zero means no shake has started yet.
        if (Time.time >= timer && timer != 0)
        {
            b_inShaking = false;
        }
	}

   
}
