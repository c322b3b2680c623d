/*
 * Keeps PlayerPrefs key OFFROAD at 1 while a Player-tagged collider is inside this trigger, and at
 * 0 on exit and at start.
 */
using UnityEngine;

public class OffRoad : MonoBehaviour

{
    private void Start()
	{
    PlayerPrefs.SetInt("OFFROAD", 0);
	}
    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPrefs.SetInt("OFFROAD", 1);
        }
    }
       void OnTriggerExit (Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPrefs.SetInt("OFFROAD", 0);
        }
    }
}
