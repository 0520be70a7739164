using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for a test: a fresh engine, no listeners or records left over, saves in a folder
/// of the test's own, and the objects a scene holds built as the scene loader would.
/// </summary>
public abstract class Host : IDisposable
{
	protected Host()
	{
		Engine.Reset();
		Messenger.eventTable.Clear();
		AudioController.music = null;
		AudioController.played.Clear();
		AudioController.playing.Clear();
		AudioController.categoryVolumes.Clear();
		Debug.echo = false;
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	public virtual void Dispose()
	{
		Assert.Empty(Engine.errors);
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>The persistent "Game Data" object, as the splash scene holds it. Call inside a scene build.</summary>
	protected static GameData NewGameData()
	{
		GameObject go = new GameObject("Game Data") { tag = "Game Data" };
		GameData data = go.AddComponent<GameData>();
		go.AddComponent<SaveController>();
		go.AddComponent<MusicController>();
		go.AddComponent<NameData>();
		go.AddComponent<WeaponData>();
		go.AddComponent<UnlockData>();
		go.AddComponent<BoostData>();
		go.AddComponent<DiaryData>();
		go.AddComponent<DestroyDuplicates>();
		return data;
	}

	/// <summary>Loads the splash scene with a new Game Data object and lets it take its save.</summary>
	protected static GameData StartGame()
	{
		GameData data = null;
		Engine.AddScene("RBRSplashScreen", 0, () => data = NewGameData());
		Application.LoadLevel("RBRSplashScreen");
		Engine.Step(2);
		return data;
	}

	/// <summary>Registers a scene whose objects <paramref name="build"/> creates, and loads it.</summary>
	protected static void Load(string scene, int buildIndex, Action build)
	{
		Engine.AddScene(scene, buildIndex, build);
		Application.LoadLevel(scene);
	}

	/// <summary>A prefab registered under its Resources path.</summary>
	public static GameObject Asset(string path, string tag = "Untagged")
	{
		GameObject go = Engine.Prefab(path);
		go.tag = tag;
		Engine.AddAsset(path, go);
		return go;
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static GameObject Label(string name, GameObject parent = null)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<tk2dTextMesh>();
		return go;
	}

	protected static GameObject Sprite(string name, GameObject parent = null)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<tk2dSprite>();
		return go;
	}

	protected static string Text(GameObject label) { return label.GetComponent<tk2dTextMesh>().text; }

	protected static string SpriteName(GameObject sprite) { return sprite.GetComponent<tk2dSprite>().spriteName; }
}
