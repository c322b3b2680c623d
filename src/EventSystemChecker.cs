/*
 * Creates an EventSystem with a standalone input module on Awake if the scene has none.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour 
{
	void Awake() 
	{
		if (!FindObjectOfType<EventSystem>()) {

			GameObject obj = new GameObject("EventSystem");
			obj.AddComponent<EventSystem>();

			StandaloneInputModule standalone = obj.AddComponent<StandaloneInputModule>();
			standalone.forceModuleActive = true;
		}
	}	
}
