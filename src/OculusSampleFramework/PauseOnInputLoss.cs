/*
 * Freezes game time while the headset has lost input focus and restores normal speed when focus
 * returns, using OVRManager events subscribed at Start.
 */
using OculusSampleFramework;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace OculusSampleFramework
{
    public class PauseOnInputLoss : MonoBehaviour
    {
        void Start()
        {
            OVRManager.InputFocusAcquired += OnInputFocusAcquired;
            OVRManager.InputFocusLost += OnInputFocusLost;
        }

        void OnInputFocusLost()
        {
            // A timeScale of 0 stops scaled time, so motion driven by deltaTime halts.
            Time.timeScale = 0;
        }

        void OnInputFocusAcquired()
        {
            Time.timeScale = 1;
        }
    }

}
