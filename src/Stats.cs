using UnityEngine;

/// <summary>
/// The truck's running stats.
/// </summary>
public class Stats : MonoBehaviour {

	public static Stats instance;

	public bool fuelCheck;									//Fuel is checked once the level has started

	void Awake(){
		instance = this;
	}
}
