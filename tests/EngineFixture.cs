using System;
using System.IO;
using UnityEngine;

// The engine stand-in is static, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh scene, time and input, and a PlayerPrefs file of its own.</summary>
public abstract class EngineTest : IDisposable {
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected EngineTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Engine.Reset();
	}

	public void Dispose() {
		Engine.Reset();
		File.Delete(prefsFile);
	}
}
