using System;
using System.IO;
using System.Linq;
using BingoHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bingo.Tests
{
    // Each test starts the game afresh as the host does: empty save folder, engine reset, host scenes.
    public abstract class GameTest : IDisposable
    {
        protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "bingo-test-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Directory.CreateDirectory(saveDir);
            Environment.SetEnvironmentVariable("BINGO_PERSISTENT_DATA_PATH", saveDir);
            EngineHost.Reset();
            GameVars.bingo = null;
            GameVars.hasComeFromUI = false;
            LevelCompleteStats.Reset();
        }

        // Runs host commands, one a line; returns all they printed.
        protected static string Run(params string[] lines) => string.Concat(lines.Select(Commands.Run));

        protected static void StartHost() => Scenes.RegisterAll();

        protected static T Find<T>(string path) where T : Component => Commands.Find(path).GetComponent<T>();

        public void Dispose()
        {
            EngineHost.Reset();
            GameVars.bingo = null;
            Environment.SetEnvironmentVariable("BINGO_PERSISTENT_DATA_PATH", null);
            Directory.Delete(saveDir, true);
        }
    }
}
