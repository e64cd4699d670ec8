using System;
using System.IO;
using Xunit;

// The engine stand-in keeps its jobs in one process-wide table; the cases run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace evrilix.ListLabel11.Tests
{
	/// <summary>A fresh folder per test case for projects, prints and mails; deleted afterwards.</summary>
	public abstract class TempDirTest : IDisposable
	{
		protected readonly string Dir = Path.Combine(Path.GetTempPath(), "lltest-" + Guid.NewGuid().ToString("N"));

		protected TempDirTest()
		{
			Directory.CreateDirectory(Dir);
		}

		protected string PathOf(string name)
		{
			return Path.Combine(Dir, name);
		}

		public virtual void Dispose()
		{
			try { Directory.Delete(Dir, true); } catch (IOException) { }
		}
	}
}
