/*
 * A serializable pairing of an HP value, an animation name and a played flag.
 */
using UnityEngine;

[System.Serializable]

public class PlayAnimBaseHP  {

	public int HP;
	public string AnimName;
	public bool b_played;
}
