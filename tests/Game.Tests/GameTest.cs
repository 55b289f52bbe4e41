using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The engine and the game's singletons are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the example does, in a data folder of its own, and keeps what it prints.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly List<string> Output = new List<string>();

        protected GameTest()
        {
            Engine.Output = Output.Add;
        }

        protected void Start(bool offline = false, bool noSignIn = false, SystemLanguage language = SystemLanguage.English)
        {
            Host.Start(Data, offline, noSignIn, language);
        }

        /// <summary>Runs typed commands as a player would.</summary>
        protected void Play(params string[] commands)
        {
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
        }

        protected string Screen()
        {
            return Host.Print();
        }

        protected static T Find<T>(string name) where T : Component
        {
            GameObject go = Host.Find(name);
            return go != null ? go.GetComponent<T>() : null;
        }

        public virtual void Dispose()
        {
            Assert.Empty(Engine.Exceptions);
            Engine.Reset();
            Engine.Output = Console.WriteLine;
            if (Directory.Exists(Data))
            {
                Directory.Delete(Data, true);
            }
        }
    }
}
