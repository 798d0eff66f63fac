using UnityEngine;
public class Thing : MonoBehaviour
{
	void Start ()
	{
        // Random speed and start time keep several instances' stretch animations out of step.
        transform.animation["ThingStretch"].speed = Random.Range (0.85f, 1f);
        transform.animation["ThingStretch"].time = Random.Range (0f, 4.5f);
    }
}
