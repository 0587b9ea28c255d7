// Replacement for the ML-Agents toolkit, small but doing the work its callers rely on. There is no
// trainer and no model here, so every decision comes from the agent's Heuristic.
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;

namespace Unity.MLAgents
{
    public class Agent : MonoBehaviour
    {
        bool initialized;
        float cumulativeReward;
        public int StepCount { get; private set; }
        public int CompletedEpisodes { get; private set; }

        public virtual void Initialize() { }
        public virtual void CollectObservations(VectorSensor sensor) { }
        public virtual void OnActionReceived(ActionBuffers actions) { }
        public virtual void Heuristic(in ActionBuffers actionsOut) { }
        public virtual void OnEpisodeBegin() { }
        public void AddReward(float increment) => cumulativeReward += increment;
        public float GetCumulativeReward() => cumulativeReward;

        public void EndEpisode()
        {
            CompletedEpisodes++;
            Console.WriteLine($"episode {CompletedEpisodes}: {StepCount} steps, reward {cumulativeReward}");
            BeginEpisode();
        }

        void BeginEpisode()
        {
            StepCount = 0;
            cumulativeReward = 0;
            OnEpisodeBegin();
        }

        // One decision each fixed step while the object is active.
        internal void FixedUpdate()
        {
            if (!initialized)
            {
                initialized = true;
                Initialize();
                BeginEpisode();
            }
            StepCount++;
            CollectObservations(new VectorSensor());
            var actions = new ActionBuffers(new int[1]);
            Heuristic(in actions);
            OnActionReceived(actions);
        }
    }
}

namespace Unity.MLAgents.Actuators
{
    public readonly struct ActionBuffers
    {
        public ArraySegment<int> DiscreteActions { get; }
        public ActionBuffers(int[] discreteActions) => DiscreteActions = discreteActions;
    }
}

namespace Unity.MLAgents.Sensors
{
    public class VectorSensor
    {
        public readonly List<float> observations = new();
        public void AddObservation(float observation) => observations.Add(observation);
        public void AddObservation(Vector2 observation) => observations.AddRange(new[] { observation.x, observation.y });
        public void AddObservation(Vector3 observation) => observations.AddRange(new[] { observation.x, observation.y, observation.z });
        public void AddObservation(Quaternion observation) => observations.AddRange(new[] { observation.x, observation.y, observation.z, observation.w });
    }
}
