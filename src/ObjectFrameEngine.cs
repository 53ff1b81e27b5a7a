/*
 * Adds engine fields to ObjectFrame: state, efficiency, effect name, noise, rotation and
 * gear-broken flag.
 */
using UnityEngine;

public class ObjectFrameEngine : ObjectFrame
{
    public Engine.EngineState state;
    public float efficency;
	public string effectName;
    public Engine.EngineNoiseData noise;
    public float currentRotation;

    public bool GearBroken;
}
