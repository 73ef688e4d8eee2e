using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from a fresh engine (no objects, time at zero) and the game's static state of a new process.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineHost.Reset();
            GameStatics.Restore();
        }

        public void Dispose() { EngineHost.Reset(); }

        protected static T Add<T>(string name = "Object") where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }
    }
}
