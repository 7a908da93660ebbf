using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace TempleDeath.Tests
{
    internal static class TestStore
    {
        /// <summary>
        /// The tests' isolated store lives beside the test assembly, so they never touch a
        /// player's saved game nor another checkout's tests.
        /// </summary>
        [ModuleInitializer]
        internal static void UseOwnStore()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(AppContext.BaseDirectory, "store"));
        }
    }
}
