using System.IO;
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

    [Fact]
    public void DThenWSteersTheTriangleAndTheVelocityStays()
    {
        var triangle = Find("Triangle");
        Engine.Frame(game, KeyCode.D);
        Frames(2);
        Assert.Equal(new Vector2(20, 0), triangle.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(-0.45f, triangle.position.x, 3);
        Engine.Frame(game, KeyCode.W);
        Assert.Equal(new Vector2(0, 20), triangle.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void SmashingACircleScoresAndSpawnsAnother()
    {
        var circle = Find("Circle");
        circle.localPosition = new Vector3(0.5f, 0.39f, 0);
        Engine.Frame(game, KeyCode.D);
        Frames(2);
        Assert.Equal("1", logic.scoreDisplay.text);
        Assert.Null(circle.parent);
        Assert.NotEqual(circle, Assert.Single(Circles()));
        Assert.False(logic.aiInfo.gameObject.activeSelf);
    }

    [Fact]
    public void LavaEndsTheGame()
    {
        Engine.Frame(game, KeyCode.D);
        Frames(20);
        Assert.Equal("oops.", logic.scoreDisplay.text);
        Assert.True(logic.gameoverscreen.activeSelf);
        Assert.False(Find("Triangle").gameObject.activeSelf);
        Assert.Empty(Circles());
    }

    [Fact]
    public void SpaceRestartsOnlyAfterAGameOver()
    {
        var circle = Find("Circle");
        Engine.Frame(game, KeyCode.Space);
        Assert.Equal(circle, Find("Circle"));
        circle.localPosition = new Vector3(0.5f, 0.39f, 0);
        Engine.Frame(game, KeyCode.D);
        Frames(20);
        Engine.Frame(game, KeyCode.Space);
        var triangle = Find("Triangle");
        Assert.Equal("circle game", logic.scoreDisplay.text);
        Assert.True(triangle.gameObject.activeSelf);
        Assert.Equal(new Vector3(-1.25f, 0.39f, -5.84f), triangle.localPosition);
        Assert.Equal(Vector2.zero, triangle.GetComponent<Rigidbody2D>().velocity);
        Assert.Single(Circles());
        Assert.False(logic.gameoverscreen.activeSelf);
        Assert.True(logic.aiInfo.gameObject.activeSelf);
    }

    [Fact]
    public void ISwitchesToTheAIAndBack()
    {
        Engine.Frame(game, KeyCode.I);
        Assert.Equal("circlesmasher active", logic.scoreDisplay.text);
        Assert.True(Find("AITriangle").gameObject.activeSelf);
        Assert.False(Find("Triangle").gameObject.activeSelf);
        Engine.Frame(game);
        Engine.Frame(game, KeyCode.I);
        Assert.Equal("Human Mode", logic.scoreDisplay.text);
        Assert.False(Find("AITriangle").gameObject.activeSelf);
        Assert.True(Find("Triangle").gameObject.activeSelf);
    }

    [Fact]
    public void TheAgentPlaysAnEpisode()
    {
        Engine.Frame(game, KeyCode.I);
        Engine.Frame(game);
        var agent = Find("AITriangle").GetComponent<AIGo>();
        Assert.Equal(0, agent.GetCumulativeReward());
        Find("Circle").localPosition = new Vector3(3, 0, 0);
        Engine.Frame(game, KeyCode.D);
        Assert.Equal(0.4f, agent.transform.position.x, 3);
        var sensor = new VectorSensor();
        agent.CollectObservations(sensor);
        Assert.Equal(14, sensor.observations.Count);
        Assert.Equal(2.6f, sensor.observations[13], 3);
        Frames(5);
        Assert.Equal("1", logic.scoreDisplay.text);
        Assert.Equal(1, agent.GetCumulativeReward());
        var output = new StringWriter();
        System.Console.SetOut(output);
        Frames(10);
        Assert.Equal(1, agent.CompletedEpisodes);
        Assert.Contains("reward 0", output.ToString());
        Assert.Equal(new Vector3(0, 0, 0), agent.transform.localPosition);
        Assert.Equal(0, agent.GetCumulativeReward());
    }

    [Fact]
    public void HeuristicRightWinsAndNoKeyKeepsTheVelocity()
    {
        Engine.Frame(game, KeyCode.I);
        Engine.Frame(game, KeyCode.W, KeyCode.D);
        var body = Find("AITriangle").GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector2(20, 0), body.velocity);
        Engine.Frame(game);
        Assert.Equal(new Vector2(20, 0), body.velocity);
    }

    [Fact]
    public void SpawnPlacesACircleAroundTheSpawner()
    {
        var spawner = Find("CircleSpawner");
        spawner.localPosition = new Vector3(20, 10, 0);
        var before = Circles();
        for (int i = 0; i < 20; i++) spawner.GetComponent<SpawnCircles>().Spawn();
        var spawned = Circles().Except(before).ToArray();
        Assert.Equal(20, spawned.Length);
        Assert.All(spawned, circle =>
        {
            Assert.Equal(game.transform, circle.parent);
            Assert.InRange(circle.position.x, 13.75f, 26.25f);
            Assert.InRange(circle.position.y, 6.5f, 13.5f);
        });
    }

    [Fact]
    public void GameObjectPathRunsFromTheSceneRoot()
    {
        var circle = Find("Circle").gameObject;
        Assert.Equal("/Game/Circle", CircleScript.GetGameObjectPath(circle));
        Assert.Equal("/Game/Circle", LogicScript.GetGameObjectPath(circle));
    }
}
