/*
 * Drives an ML-Agents agent that moves a 2D rigidbody in one of four fixed directions chosen by a
 * discrete action. It observes its own motion and position plus the sibling Circle's position and
 * distance. CircleScript and LavaBehavior feed it rewards and end its episodes through reward,
 * deathreward and end. Each new episode resets the arena through LogicScript.again.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
public class AIGo : Agent
{
    public Rigidbody2D rb;
    public int strength = 20;
    public LogicScript logics;
    void Start()
    {
        // Siblings are found by name under the shared parent, so each parent holds one
        // self-contained arena with its own LogicManager and Circle.
        logics = gameObject.transform.parent.Find("LogicManager").gameObject.GetComponent<LogicScript>();
        rb = this.GetComponent<Rigidbody2D>();
        logics.againinit();
    }

    public override void Initialize()
    {
        // Start is called here so that logics and rb are set when ML-Agents initializes the agent.
        this.Start();
    }

    public override void CollectObservations(VectorSensor sensor)
    {
        // The observations total 14 floats: rotation quaternion 4, velocity 2, angular velocity 1,
        // two local positions 3 each, and the distance 1. The behaviour's vector observation size
        // must match this count.
        sensor.AddObservation(this.transform.localRotation);
        sensor.AddObservation(rb.velocity);
        sensor.AddObservation(rb.angularVelocity);
        sensor.AddObservation(this.transform.localPosition);
        sensor.AddObservation(gameObject.transform.parent.Find("Circle").transform.localPosition);
        // Both Vector3 positions convert to Vector2 here, so the distance ignores z.
        sensor.AddObservation(Vector2.Distance(gameObject.transform.parent.Find("Circle").transform.localPosition, this.transform.localPosition));
    }

    public override void OnActionReceived(ActionBuffers actions)
    {
        // Each matching value replaces velocity outright rather than adding to it, so with
        // strength 20, action 2 gives (-20, 0). Action 0, or any value above 4, leaves the current
        // motion unchanged.
        float action = actions.DiscreteActions[0];
        if (action == 1)
        {
                rb.velocity = Vector2.up * strength;
        }
        if (action == 2)
        {
                rb.velocity = Vector2.left * strength;
        }
        if (action == 3)
        {
                rb.velocity = Vector2.down * strength;
        }
        if (action == 4)
        {
                rb.velocity = Vector2.right * strength;
        }
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var discreteActionsOut = actionsOut.DiscreteActions;
        // Later checks overwrite earlier ones, so holding W and D together sends 4.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            discreteActionsOut[0] = 1;
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            discreteActionsOut[0] = 2;
        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            discreteActionsOut[0] = 3;
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            discreteActionsOut[0] = 4;
        }
    }
    public override void OnEpisodeBegin()
    {
        logics.again();
    }
    public void reward(float reward)
    {   
        AddReward(reward);
    }
    public void deathreward(float score)
    {
        AddReward(-1);
        
    }
    public void end()
    {
        EndEpisode();
    }
}
