// Stand-in for Unity's UI package, not the package: only the members that the game's scripts,
// example/ and tests/ call.
namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component { }
}
