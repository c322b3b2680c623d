/*
 * Tags a checkpoint as speed trap or time checkpoint, with an amount to add.
 */
using UnityEngine;

public class Checkpoint:MonoBehaviour
{
    public enum CheckpointType
    {
        Speedtrap,
        TimeCheckpoint
    }

    public CheckpointType checkpointType;
    public float timeToAdd = 10f;
}
