using System.Linq;
using Unity.MLAgents.Sensors;
using UnityEngine;
using Xunit;

// Each test builds the example's scene and plays it through the stand-in's frame loop.
public class GameTests
{
    readonly GameObject game;
    readonly LogicScript logic;

    public GameTests()
    {
        Random.InitState(1);
        game = Program.BuildScene();
        logic = Find("LogicManager").GetComponent<LogicScript>();
        Engine.Frame(game);
    }

    Transform Find(string name) => game.transform.Find(name);
    Transform[] Circles() => game.transform.GetComponentsInChildren<Transform>().Where(t => t.gameObject.name == "Circle").ToArray();

    void Frames(int count, params KeyCode[] held)
    {
        for (int i = 0; i < count; i++) Engine.Frame(game, held);
    }

    [Fact]
    public void StartShowsOneCircleAndThePlayersTriangle()
    {
        Assert.Equal("circle game", logic.scoreDisplay.text);
        var circle = Assert.Single(Circles());
        Assert.InRange(circle.position.x, -6.25f, 6.25f);
        Assert.InRange(circle.position.y, -3.5f, 3.5f);
        Assert.True(Find("Triangle").gameObject.activeSelf);
        Assert.False(Find("AITriangle").gameObject.activeSelf);
    }
}
