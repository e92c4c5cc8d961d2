// Stand-in for Unity's scene manager, not the engine's: scenes load by name or by build index
// from the build list that the host sets in Engine.buildScenes, at the start of the next frame.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex => Array.IndexOf(Engine.buildScenes, name);
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.pendingScene = Engine.buildScenes[sceneBuildIndex];
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}
