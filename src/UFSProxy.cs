/*
 * Holds the aircraft control values that PlayerUFS writes on every ready fixed step. The fields
 * are hidden from the Inspector, and ignition starts true until the first write.
 */
using UnityEngine;

public class UFSProxy : MonoBehaviour {
    [HideInInspector]
    public bool wheelBrake;

    [HideInInspector]
    public float throttle;

    [HideInInspector]
    public float ailerons;

    [HideInInspector]
    public float rudder;

    [HideInInspector]
    public float elevator;

    [HideInInspector]
    public bool engineIginition = true;
}
