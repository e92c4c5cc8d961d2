using UnityEngine;

/// <summary>
/// The driven truck's controller. UIHandler's gear buttons switch its reverse lights.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance;

	public Transform[] T_Lights;							//Reverse lights

	void Awake(){
		instance = this;
	}
}
