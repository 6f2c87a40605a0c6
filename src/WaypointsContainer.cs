using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track's waypoints. CarController counts laps and places the cars on Ways[0].
/// </summary>
public class WaypointsContainer : MonoBehaviour
{
    public static WaypointsContainer instance;

    public Way[] Ways;

    [System.Serializable]
    public class Way
    {
        // In driving order, each facing along the track: a car is past a waypoint when it lies on
        // the waypoint's positive local z side.
        public List<Transform> WayPoints = new List<Transform>();
    }

    void Awake()
    {
        instance = this;
    }
}
