using UnityEngine;
/// <summary>
/// Waits 0.8 seconds of frame time, then loads SceneMain once; finished stops repeated loads.
/// </summary>
public class SplashScreen : MonoBehaviour {
    bool finished;
    float delay = 0.8f;
    void Start () {
    }
    void Update () {
        if (delay > 0) {
            delay -= 1 * Time.deltaTime;
        } else {
            if (!finished) {
                Application.LoadLevel ("SceneMain");
                finished = true;
            }
        }
    }
}
