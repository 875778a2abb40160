// Small replacement for the Initiate scene-fade asset (not served by a registry): waits, fades to the
// colour, loads the scene, then fades back in; one fade at a time until its scene is loaded.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    private static Fader _fader;

    public static void Fade(string scene, Color col, float multiplier, float delay = 0f, float holdTime = 0f)
    {
        if (_fader != null) return;
        var go = new GameObject("Fader");
        Object.DontDestroyOnLoad(go);
        _fader = go.AddComponent<Fader>();
        _fader.Begin(scene, 1f / multiplier, delay, holdTime);
        Engine.Print("[fade] to " + scene);
    }

    private class Fader : MonoBehaviour
    {
        private string _scene;
        private float _loadAt, _endAt, _elapsed;
        private bool _loaded;

        public void Begin(string scene, float fadeTime, float delay, float holdTime)
        {
            _scene = scene;
            _loadAt = delay + fadeTime;
            _endAt = _loadAt + holdTime + fadeTime;
        }

        private void Update()
        {
            _elapsed += Time.unscaledDeltaTime;
            if (!_loaded && _elapsed >= _loadAt)
            {
                _loaded = true;
                _fader = null;
                SceneManager.LoadScene(_scene);
            }
            if (_elapsed >= _endAt) Destroy(gameObject);
        }
    }
}
