using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs in its own save folder; the engine stand-in's state is global, so tests run one at a time.
public abstract class TestWorld : IDisposable
{
	protected readonly string SaveDir;

	protected TestWorld()
	{
		SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(SaveDir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
	}

	public void Dispose()
	{
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}
}
