using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts the game as the Player does, with its own save folder.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Host Host;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            Engine.ThrowOnScriptErrors = true;
            Host = new Host(Output);
        }

        protected void Run(params string[] commands)
        {
            foreach (string c in commands) Host.Execute(c);
        }

        protected string Show() => Host.Show();

        protected static T Find<T>(string name) where T : Component
        {
            GameObject go = Engine.FindByName(name, true);
            Assert.NotNull(go);
            return go.GetComponent<T>();
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
