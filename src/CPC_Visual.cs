/*
 * Serializable set of colors for drawing a path, its frustum and handles.
 */
using UnityEngine;


[System.Serializable]
public class CPC_Visual
{
	public Color pathColor = Color.green;
	public Color inactivePathColor = Color.gray;
	public Color frustrumColor = Color.white;
	public Color handleColor = Color.yellow;


}
