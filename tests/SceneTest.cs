using System;
using CharacterManagement;
using Example;
using Xunit;

// the stand-ins keep one scene and one frame loop for the whole process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CharacterManagement.Tests
{
    /// <summary>Each test gets the example's scene, and its layer with all its actors is destroyed after.</summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly VNCharacterManager Manager;
        protected readonly CharacterLayer Layer;

        protected SceneTest()
        {
            // xUnit creates a new instance for every test, so each test builds its own scene here.
            Manager = Program.BuildScene(out Layer);
        }

        protected Actor Enter(string characterNameAliasOrID)
        {
            // Characters always enter on this test's layer, so Dispose removes them too.
            return Manager.EnterCharacter(characterNameAliasOrID, Layer).GetComponent<Actor>();
        }

        public void Dispose()
        {
            UnityEngine.Object.Destroy(Layer.gameObject);
        }
    }
}
