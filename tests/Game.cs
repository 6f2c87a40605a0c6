// The scenes of the start, loaded through the engine stand-in, for every test. The engine's state is
// static, so tests run one at a time.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static void Load(string scene = "MainMenu")
    {
        Host.Reset();
        Scenes.Register();
        Application.LoadLevel(scene);
        Host.RunFrames(2);
    }

    public static GameObject Find(string name)
    {
        return Host.Objects.First(go => go.name == name && go.activeInHierarchy);
    }
}
