/*
 * Plays the "Ambulance" sound through DoozyUI when the object starts. On disable, it stops the
 * channel playing that clip and clears the channel's clip.
 */
using UnityEngine;
using DoozyUI;

namespace _Main.Scripts.Hospital
{
    public class HospitalSoundsManager : MonoBehaviour
    {

        void Start()
        {
            UIManager.PlaySound("Ambulance");
        }
        void OnDisable()
        {
            AudioSource audioSource = UIManager.Soundy.GetChannelPlayingClip("Ambulance");
            // A null result means the clip is no longer playing, so there is nothing to stop.
            if (audioSource != null) { audioSource.Stop(); audioSource.clip = null; }
        }
    }
}
