/*
 * Registers itself on Start and holds the doubler's button and price.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {
	
	public UIButton x2_Button;
	public UILabel x2_Price;
	
	void Start () {
		SingletonManager.Instance.upgradeManager = this;
	}
}
