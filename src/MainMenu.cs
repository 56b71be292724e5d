/*
 * Registers the menu in SingletonManager on Start. DisableUnlockAllButton greys out and disables
 * the unlock-all button once all three cars are bought.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public UIButton unlockAllButton;
	
	void Start () {
		SingletonManager.Instance.mainMenu = this;
	}
	
	public void DisableUnlockAllButton(){
		if(SingletonManager.Instance.Car01Purchased == 1 && SingletonManager.Instance.Car02Purchased == 1 && SingletonManager.Instance.Car03Purchased == 1){
			unlockAllButton.enabled = false;
			unlockAllButton.defaultColor = Color.grey;
		}
	}
}
