/*
 * Loads each scene, runs two seconds and checks the engine still holds objects.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Theory]
    [InlineData("MainMenu")]
    [InlineData("Intro")]
    [InlineData("GamePlay")]
    public void EachSceneLoadsAndRunsFrames(string scene)
    {
        Play.Load(scene);
        Engine.Run(2);
        Assert.NotEmpty(Engine.objects);
    }
}
