using System;
using System.IO;
using Xunit;

// MaccManager's unit list and ConfigManager's settings are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gartetia.Tests
{
    internal static class Settings
    {
        /// <summary>
        /// Makes a folder of the tests' own the working directory, copies the shipped config.xml
        /// into it, with is-devmode true if asked, and loads it.
        /// </summary>
        internal static void Load(bool devMode)
        {
            string folder = Path.Combine(Path.GetTempPath(), "Gartetia.Tests");
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.xml"));
            File.WriteAllText("config.xml", devMode ? text.Replace("<is-devmode>false", "<is-devmode>true") : text);
            ConfigManager.Load();
        }
    }
}
