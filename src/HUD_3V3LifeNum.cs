/*
 * Shows remaining lives as sprite icons; Start shows three, InitialColor tints them by side, and
 * Refresh hides one icon per death.
 */
using UnityEngine;

public class HUD_3V3LifeNum : MonoBehaviour {

	public GameObject[] lifeNum;

	// Use this for initialization
	void Start () {
		Refresh (0);
	}
	
	public void InitialColor(string rootTag){
		// Any other tag leaves the sprite colors as they are.
		if(rootTag == "Friend"){
			for(int i = 0; i < lifeNum.Length; i++){
				lifeNum[i].GetComponent<SpriteRenderer>().color = Color.green;
			}
		}else if(rootTag == "Enemy"){
			for(int i = 0; i < lifeNum.Length; i++){
				lifeNum[i].GetComponent<SpriteRenderer>().color = Color.red;
			}
		}
	}

	public void Refresh(int deathNum){
		if(deathNum > 3){
			for(int i = 0; i < lifeNum.Length; i++){
				lifeNum[i].SetActive(false);
			}
		}else{
			for(int i = 0; i < lifeNum.Length; i++){
				lifeNum[i].SetActive(true);
				// Keeps only the first 3 - deathNum icons; with deathNum 1, icons 0 and 1 stay and
				// index 2 onward hide.
				if(3 - deathNum < (i + 1)){
					lifeNum[i].SetActive(false);
				}
			}
		}
	}
}
