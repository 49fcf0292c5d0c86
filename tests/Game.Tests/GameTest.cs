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

        /// <summary>From the Login scene into the game, as a player does: click login, wait for the load.</summary>
        protected static GameView StartGame()
        {
            Host.LoadScene("Login");
            Host.Frame();
            Assert.True(Host.Click("MainView/m_LoginBtn"));
            Host.Frames(3);
            return GameView.Instance;
        }

        /// <summary>Quits (the save file is written) and starts the game again from Login.</summary>
        protected static GameView RestartGame()
        {
            Host.Quit();
            Restart();
            return StartGame();
        }

        /// <summary>Holds the pointer on an object for the long press (one second).</summary>
        protected static void LongPress(string path)
        {
            Host.Press(path);
            Host.Frames(31);
            Host.Release();
            Host.Frame();
        }

        /// <summary>Drags the pointer from the object one cell (30) a frame.</summary>
        protected static void Drag(string path, int cellsRight, int cellsUp)
        {
            Host.Press(path);
            Host.Frame();
            for (int i = 0; i < System.Math.Abs(cellsRight); i++)
            {
                Host.Move(System.Math.Sign(cellsRight) * 30, 0);
                Host.Frame();
            }
            for (int i = 0; i < System.Math.Abs(cellsUp); i++)
            {
                Host.Move(0, System.Math.Sign(cellsUp) * 30);
                Host.Frame();
            }
            Host.Release();
            Host.Frame();
        }

        /// <summary>Clicks a button that must be there and lets a frame pass.</summary>
        protected static void Click(string path)
        {
            Assert.True(Host.Click(path), path);
            Host.Frame();
        }

        protected static string Text(string path)
        {
            GameObject go = Host.Find(path);
            Assert.True(go != null, "no " + path);
            return go.GetComponent<UnityEngine.UI.Text>().text;
        }

        protected static string Tip()
        {
            return Text("GameView/SecPage/TipsDialog(Clone)/m_Content");
        }

        /// <summary>Rewards as the HALL_ITEM_GET event hands them on ("tp-id-nums-ex|...").</summary>
        protected static void Give(string items)
        {
            Engine.EventsMgr.Instance.DispatchEvent(HALL_EVENT_TYPE.HALL_ITEM_GET.ToString(), items);
        }

        protected static UserBaseInfoControl User => ControlsBase<UserBaseInfoControl>.Instance;

        protected static System.Collections.Generic.Dictionary<int, int> Backpack => ControlsBase<BackpackControl>.Instance.getDictBackpack();

        protected static string[] Lines(string prefix)
        {
            return Host.Log.Where(l => l.StartsWith(prefix)).ToArray();
        }

        public virtual void Dispose()
        {
            var errors = Host.Exceptions.ToList();
            Host.Reset();
            File.Delete(SaveFile);
            Assert.Empty(errors);
        }
    }
}
