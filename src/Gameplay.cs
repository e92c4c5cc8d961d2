using UnityEngine;

/// <summary>
/// Shows the truck picked in the garage with the load of the level.
/// </summary>
public class Gameplay : MonoBehaviour {

	public static Gameplay instance;

	public Transform[] trucks;
	public Transform[] luggage;

	void Awake(){
		instance = this;
	}

	public void LuggageActivator(int truck, int load){
		for (int i = 0; i < trucks.Length; i++) {
			trucks [i].gameObject.SetActive (i == truck);
		}
		for (int i = 0; i < luggage.Length; i++) {
			luggage [i].gameObject.SetActive (i == load);
		}
	}
}
