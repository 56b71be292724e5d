/*
 * Copies SingletonManager's CoinsEarned into the coin label whenever SetCoins runs.
 */
using UnityEngine;

public class GUISceneController : MonoBehaviour {
	
	public UILabel coinsLabel;
	
	void SetCoins(){
		coinsLabel.text = SingletonManager.Instance.CoinsEarned.ToString();
	}
}
