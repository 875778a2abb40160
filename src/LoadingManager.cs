/*
 * On start, fades into the scene stored under "levelToLoad", or "Map" if none is stored.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour
{

    void Start()
    {
        Initiate.Fade(SafePlayerPrefs.SafePlayerPrefs.GetString("levelToLoad", "Map"), Color.black, 1f, 2f, 1f);
    }
}
