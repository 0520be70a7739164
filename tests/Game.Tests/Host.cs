using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for a test: a fresh engine, no listeners left over, saves in a folder of the test's own.</summary>
public abstract class Host : IDisposable
{
	protected Host()
	{
		Engine.Reset();
		Messenger.eventTable.Clear();
		Debug.echo = false;
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	public virtual void Dispose()
	{
		Assert.Empty(Engine.errors);
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}
}
