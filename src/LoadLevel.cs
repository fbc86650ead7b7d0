/*
 * Thin wrapper over SceneManager that remembers the last requested scene name in sceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel
{
	public enum SceneName
	{
		StartHUD,
		LoadingHUD,
		Logo,
		CG,
		Cover,
		Lobby,
		SelectLevel,
		MapHUD,
		Game,
		GameHUD,
		DebugHUD,
		Pause,
		Win,
		Fail
	};

	public static string sceneName { get; protected set; }

	public static void loadNewLevel(string name)
	{
		sceneName = name;
		SceneManager.LoadScene(name);
	}

	/// <summary>
	/// Records the target but loads the LoadingHUD scene rather than the target itself.
	/// </summary>
	public static void loadLevel(string name)
	{
		Debug.Log("Load Scene Name: " + name);
		sceneName = name;
		SceneManager.LoadScene("LoadingHUD");
	}

	public static void loadLevelAdd(string name)
	{
		SceneManager.LoadScene(name, LoadSceneMode.Additive);
	}
	public static void unLoadLevel(string name)
	{
		SceneManager.UnloadSceneAsync(name);
	}
}
