/*
 * Plays the assigned clip once on the assigned source, at volume volumn, when the object starts.
 */
using UnityEngine;

public class Prop_AudioClipController : MonoBehaviour {

	public AudioClip audioclip;
    public AudioSource audiosource;
    public float volumn = 1f;

	// Use this for initialization
	void Start () {
        audiosource.PlayOneShot (audioclip, volumn);
	}
}
