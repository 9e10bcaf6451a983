using TouchScript.Layers;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TouchScript.Examples
{
    public class Runner : MonoBehaviour
    {
        private static Runner instance;

        private UILayer layer;

        #region Public methods

        public void LoadNextLevel()
        {
            // Wraps past the last built scene back to index 0; with 3 scenes, index 2 loads index
            // 0.
            SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
        }

        #endregion

        #region Private functions

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // The kept Runner goes on; a scene's own copy of it is dropped.
                Destroy(gameObject);
                return;
            }

            layer = GetComponent<UILayer>();

            // Only when more than one scene is built; with one, the wrap would reload this same
            // scene.
            if (SceneManager.GetActiveScene().name == "Examples" && SceneManager.sceneCountInBuildSettings > 1)
            {
                LoadNextLevel();
            }
        }

        // This code is run after the new level has been loaded.
        private void OnLevelWasLoaded(int num)
        {
            TouchManager.Instance.AddLayer(layer, 0, true);
        }

        #endregion
    }
}
