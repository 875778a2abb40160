/*
 * Starts the example host with its output captured in a string writer and XDG_DATA_HOME pointed at
 * a new temporary folder, then feeds it commands in order. Engine, Host and the environment
 * variable are shared by all tests, so the assembly attribute runs them one at a time and Dispose
 * resets the engine and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // A run of the example host on a fresh data folder, driven by the player's commands.
    public sealed class Play : IDisposable
    {
        private readonly StringWriter _output = new StringWriter();
        /// <summary>
        /// A new GUID per Play keeps each test's saved progress apart.
        /// </summary>
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "captain-stent-" + Guid.NewGuid());

        public Play(params string[] commands)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataFolder);
            Engine.Output = _output;
            Host.Start();
            Do(commands);
        }

        public Play Do(params string[] commands)
        {
            foreach (var command in commands) Host.Command(command);
            return this;
        }

        // Prints since the last call.
        public string Printed()
        {
            var printed = _output.ToString();
            // Clearing is what lets tests call Printed once just to drop earlier output.
            _output.GetStringBuilder().Clear();
            return printed;
        }

        /// <summary>
        /// First throws when nothing matches; a null name matches any component of the type.
        /// </summary>
        public T Find<T>(string name = null) where T : Component => Host.Visible<T>().First(c => name == null || c.name == name);

        public int Count<T>(string name = null) where T : Component => Host.Visible<T>().Count(c => name == null || c.name == name);

        public DiContainer Scene => Find<SceneContext>().Container;

        public static object Get(object target, string field) => Build.Get(target, field);

        public void Restart()
        {
            // Starts the host again on the same data folder, so saved progress survives, still
            // capturing into the same writer.
            Engine.Output = _output;
            Host.Start();
        }

        public void Dispose()
        {
            Engine.Reset();
            Engine.Output = Console.Out;
            if (Directory.Exists(_dataFolder)) Directory.Delete(_dataFolder, true);
        }
    }
}
