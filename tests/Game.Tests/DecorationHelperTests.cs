using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J61: the decoration helpers that need no other game class, run through the frame loop.</summary>
    public class DecorationHelperTests : EngineTest
    {
        static Camera MainCamera()
        {
            Camera camera = Add<Camera>("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            return camera;
        }

        [Fact]
        public void DestroyOnLoad_RemovesItsObjectAtTheEndOfTheFirstFrame()
        {
            GameObject go = new GameObject("Junk");
            go.AddComponent<DestroyOnLoad>();
            Assert.True(go != null);
            EngineHost.Step();
            // A destroyed object equals null only through the engine's ==.
            Assert.True(go == null);
        }

        [Fact]
        public void DestroyAfterSeconds_DriftsAndWaitsUntilOffScreen()
        {
            MainCamera();
            SpriteRenderer sprite = Add<SpriteRenderer>("Cloud");
            DestroyAfterSeconds cloud = sprite.gameObject.AddComponent<DestroyAfterSeconds>();
            cloud.DestroyAfter(1f, false, new Vector3(4, 0, 0));
            EngineHost.Seconds(2f);
            // The delay has passed, but the cloud is still on screen, so it stays.
            Assert.True(cloud != null);
            Assert.Equal(2f, sprite.transform.position.x, 1);
            EngineHost.Seconds(2f);
            // Once it has drifted off screen, it is removed.
            Assert.True(cloud == null);
        }

        [Fact]
        public void DestroyAfterSeconds_OffScreenObjectStaysUntilTheDelay()
        {
            MainCamera();
            SpriteRenderer sprite = Add<SpriteRenderer>("Cloud");
            sprite.transform.position = new Vector3(100, 0, 0);
            DestroyAfterSeconds cloud = sprite.gameObject.AddComponent<DestroyAfterSeconds>();
            cloud.DestroyAfter(1f, true, Vector3.zero);
            EngineHost.Seconds(0.9f);
            // Off screen from the start, it still waits out the full second.
            Assert.True(cloud != null);
            EngineHost.Seconds(0.2f);
            Assert.True(cloud == null);
        }

        [Fact]
        public void MaterialOrder_SetsTheQueueOnItsOwnMaterialEachFrame()
        {
            Material shared = new Material((Shader)null);
            MeshRenderer mesh = Add<MeshRenderer>("Quad");
            mesh.sharedMaterial = shared;
            MaterialOrder order = mesh.gameObject.AddComponent<MaterialOrder>();
            order.Z = 3000;
            EngineHost.Step();
            // The component works on its own copy, so the shared material keeps its queue of 2000.
            Assert.NotSame(shared, order.material);
            Assert.Equal(3000, order.material.renderQueue);
            Assert.Equal(2000, shared.renderQueue);
            order.Z = 3100;
            EngineHost.Step();
            // The renderer now holds that copy, and each frame writes Z into it.
            Assert.Equal(3100, mesh.sharedMaterial.renderQueue);
        }

        [Fact]
        public void Particle2D_PutsTheParticlesOnTheModalSortingLayer()
        {
            GameObject fx = new GameObject("Sparks");
            fx.AddComponent<Particle2D>();
            Renderer renderer = fx.GetComponent<Renderer>();
            // The layer is set on the first frame, not when the component is added.
            Assert.Equal("Default", renderer.sortingLayerName);
            EngineHost.Step();
            Assert.Equal("Modal", renderer.sortingLayerName);
        }
    }
}
