/*
 * Runs every frame, in the editor as well as in play, to rebuild the checkpoint list from this
 * object's hierarchy and rename each descendant by its checkpoint type.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckpointContainer : MonoBehaviour
{
    [HideInInspector]
    public Transform[] checkpoints;

    // Update is called once per frame
    void Update()
    {
        // set up game object references
        Transform[] ts = GetComponentsInChildren<Transform>();
        // GetComponentsInChildren includes this object's own transform first, so checkpoints[0] is
        // the container itself.
        checkpoints = new Transform[ts.Length];

        for (int i = 0; i < checkpoints.Length; i++)
        {
            checkpoints[i] = ts[i];
        }

        foreach (Transform t in ts)
        {
            // Every descendant other than the container, grandchildren too, is read as a
            // Checkpoint, so each needs that component.
            if (t != transform)
            {
                // type
                if (t.GetComponent<Checkpoint>().checkpointType == Checkpoint.CheckpointType.Speedtrap)
                {
                    t.name = "Checkpoint(SpeedTrap)";
                }

                if (t.GetComponent<Checkpoint>().checkpointType == Checkpoint.CheckpointType.TimeCheckpoint)
                {
                    t.name = "Checkpoint(TimeCheckpoint)";
                }
            }
        }
    }
}
