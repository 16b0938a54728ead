using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts the game as the Player does, with its own save folder.</summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// A fresh GUID per test instance gives each test its own folder, so saves written by one
        /// test are never read by another.
        /// </summary>
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Host Host;

        protected GameTest()
        {
            // Set before the Host is built, so the game started by Host.Start reads and writes
            // this test's folder.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            Engine.ThrowOnScriptErrors = true;
            // a fresh program: the game's static state starts over
            Consts.IS_MAPTYPE = false;
            Consts.IS_GAME = false;
            Consts.IS_FIRST_GAME = true;
            DontDestroyThis.Instance = null;
            // The field is private, so it is cleared through reflection. If the name no longer
            // matches, GetField returns null and SetValue throws a NullReferenceException.
            typeof(SoundManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Host = new Host(Output);
        }

        protected void Run(params string[] commands)
        {
            foreach (string c in commands) Host.Execute(c);
        }

        protected string Show() => Host.Show();

        /// <summary>Writes a save file before the game starts, as an earlier run would have left it.</summary>
        protected void Save(string name, string xml)
        {
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(Path.Combine(DataDir, name + ".xml"), xml);
        }

        /// <summary>Every level of the map passed once: endless mode is open.</summary>
        protected const string EndlessUnlocked = "<root><clue AreaId=\"0\" LevelID=\"10005\" /><clue AreaId=\"0\" LevelID=\"10003\" /><clue AreaId=\"1\" LevelID=\"10002\" />"
            + "<clue AreaId=\"1\" LevelID=\"10006\" /><clue AreaId=\"2\" LevelID=\"10004\" /><clue AreaId=\"2\" LevelID=\"10001\" /><clue AreaId=\"2\" LevelID=\"10007\" /></root>";

        protected string Saved(string name) => File.ReadAllText(Path.Combine(DataDir, name + ".xml"));

        protected static bool Active(string name) => Engine.FindByName(name, false) != null;

        protected static T Find<T>(string name) where T : Component
        {
            GameObject go = Engine.FindByName(name, true);
            Assert.NotNull(go);
            return go.GetComponent<T>();
        }

        /// <summary>Runs the commands; what the stand-ins printed meanwhile (ads, analytics, share).</summary>
        protected string Printed(params string[] commands)
        {
            var printed = new StringWriter();
            TextWriter console = Console.Out;
            // Console.SetOut is process-wide. The finally restores it even when a command throws,
            // so later tests never write into this buffer.
            Console.SetOut(printed);
            try { Run(commands); }
            finally { Console.SetOut(console); }
            return printed.ToString();
        }

        /// <summary>Runs the steps as on a device whose locale writes decimals with a comma.</summary>
        protected static void WithCommaDecimals(Action steps)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under de-DE, 1.5 is written "1,5".
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { steps(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        /// <summary>How often what is seen changes over ten frames of 0.1 s.</summary>
        protected int Changes(Func<string> seen)
        {
            int changes = 0;
            // Returns 0 to 10. For example, something that changes every 0.2 s gives about 5.
            for (int i = 0; i < 10; i++)
            {
                string before = seen();
                Run("wait 0.1");
                if (seen() != before) changes++;
            }
            return changes;
        }

        public void Dispose()
        {
            Engine.Reset();
            // Only an IOException, such as a file still held open, is ignored, so a passed test
            // does not fail on cleanup.
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
