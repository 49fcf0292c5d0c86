using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts on a fresh save file (PLAYERPREFS), fresh singletons and a fixed random
    /// seed, and fails on any exception a script logged.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string SaveFile;

        protected GameTest()
        {
            SaveFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
            Environment.SetEnvironmentVariable("PLAYERPREFS", SaveFile);
            Restart();
            UnityEngine.Random.InitState(7);
        }

        /// <summary>As a new start of the game: every object and singleton gone, the save file kept.</summary>
        protected static void Restart()
        {
            Host.Reset();
            foreach (Type t in typeof(ControlsBase<>).Assembly.GetTypes())
                for (Type b = t.BaseType; b != null; b = b.BaseType)
                    if (b.IsGenericType && (b.GetGenericTypeDefinition() == typeof(ControlsBase<>) || b.GetGenericTypeDefinition() == typeof(Util.Singleton<>)))
                        b.GetMethod("Depose").Invoke(null, null);
        }

        protected static string[] Lines(string prefix)
        {
            return Host.Log.Where(l => l.StartsWith(prefix)).ToArray();
        }

        public void Dispose()
        {
            var errors = Host.Exceptions.ToList();
            Host.Reset();
            File.Delete(SaveFile);
            Assert.Empty(errors);
        }
    }
}
