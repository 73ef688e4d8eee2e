using System.Linq;
using Pathing;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J60: SplineSpawner lays copies of its template along a spline.</summary>
    public class SplineTests : EngineTest
    {
        static Spline Path(params Vector3[] nodes)
        {
            Spline spline = new GameObject("Path").AddComponent<Spline>();
            foreach (Vector3 node in nodes)
                spline.nodes.Add(new Spline.Node { position = node });
            return spline;
        }

        /// <summary>A spawner as the scene loads it: its fields are set before it wakes.</summary>
        static SplineSpawner Spawner(Spline spline, SplineSpawner.SpawnType type, int count = 5, float distance = 5f)
        {
            GameObject template = new GameObject("Lamp");
            template.transform.position = new Vector3(0, -100, 0);
            GameObject go = new GameObject("Spawner");
            go.SetActive(false);
            SplineSpawner spawner = go.AddComponent<SplineSpawner>();
            Serialized.Set(spawner, "template", template);
            Serialized.Set(spawner, "spline", spline);
            Serialized.Set(spawner, "type", type);
            Serialized.Set(spawner, "count", count);
            Serialized.Set(spawner, "distance", distance);
            go.SetActive(true);
            return spawner;
        }

        static Vector3[] Copies()
        {
            return Object.FindObjectsOfType<Transform>().Where(t => t.name == "Lamp(Clone)").Select(t => t.position).ToArray();
        }

        [Fact]
        public void SplineSpawner_PlacesItsCountEvenlyAlongTheSplineOneAFrameAndRemovesThemWithItself()
        {
            // The nodes are unevenly spaced on a line: even steps of the ratio are even steps of length.
            SplineSpawner spawner = Spawner(Path(Vector3.zero, new Vector3(2, 0, 0), new Vector3(10, 0, 0)), SplineSpawner.SpawnType.Count);

            EngineHost.Step();
            Assert.Single(Copies());
            EngineHost.Frames(5);
            Vector3[] copies = Copies();
            Assert.Equal(new[] { 0f, 2.5f, 5f, 7.5f, 10f }, copies.Select(p => (float)System.Math.Round(p.x, 3)).ToArray());
            Assert.All(copies, p => Assert.Equal(0f, p.y + p.z, 3));

            Object.Destroy(spawner.gameObject);
            EngineHost.Frames(2);
            Assert.Empty(Copies());
        }

        [Fact]
        public void SplineSpawner_ByDistanceSpacesItsCopiesAlongTheCurveAndLeavesOutTheLastPartStep()
        {
            Spawner(Path(Vector3.zero, new Vector3(2, 0, 0), new Vector3(10, 0, 0)), SplineSpawner.SpawnType.Distance, distance: 3f);
            EngineHost.Frames(10);
            Assert.Equal(new[] { 0f, 3f, 6f }, Copies().Select(p => (float)System.Math.Round(p.x, 3)).ToArray());
            EngineHost.Reset();

            // Round two corners: the curve through these nodes is 30.94 long, the straight legs between them 30, so
            // half-unit steps along the curve give 61 copies, each a chord of just under half a unit from the last.
            Spline bend = Path(Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10));
            Spawner(bend, SplineSpawner.SpawnType.Distance, distance: 0.5f);
            EngineHost.Frames(70);
            Vector3[] copies = Copies();
            Assert.Equal(61, copies.Length);
            for (int i = 1; i < copies.Length; i++)
                Assert.InRange(Vector3.Distance(copies[i - 1], copies[i]), 0.49f, 0.5001f);
        }
    }
}
