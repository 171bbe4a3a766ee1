// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the build order is the game's
// settings list (src/ProjectSettings/scenes.txt); a load ends the scene's objects and has the host build the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		internal static readonly List<string> order = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scenes.txt"))
			.Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
		internal static Scene active;

		public static Scene GetActiveScene() => active;
		public static void LoadScene(int buildIndex) => LoadScene(order[buildIndex]);
		public static void LoadScene(string name)
		{
			Console.WriteLine("LoadScene: " + name);
			if (Engine.inFrame) Engine.pending = name;	// as in Unity, the load happens once the frame is over
			else Engine.Load(name);
		}
	}
}
