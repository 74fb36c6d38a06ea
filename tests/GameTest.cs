using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test boots the game through the host with a fresh folder for its saves; Reboot starts it again
/// on the same saves, as a second run of the game would.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	protected GameMain Game;

	protected GameTest()
	{
		Game = Host.Boot(SaveDir);
	}

	protected void Reboot()
	{
		Game = Host.Boot(SaveDir);
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
	}
}
