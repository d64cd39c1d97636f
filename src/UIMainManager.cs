/*
 * Main-scene UI reached through the static Instance: opens the two configured links, toggles a
 * full-screen touch blocker and starts the game scene. LoadGameScene activates the MainSceneChange
 * object, then a coroutine on this behaviour polls its isChangeOnOver flag each frame and loads
 * gameSceneName once it is true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIMainManager : MonoBehaviour
{
    public static UIMainManager Instance;

    public string faceBookURL;
    public string rateURL;
    public GameObject touchBlock;
    public string gameSceneName = "GameScene";
    public MainSceneChange mainSceneChange;

    private void Awake()
    {
        Instance = this;
    }

    public void OpenFaceBook()
    {
        Application.OpenURL(faceBookURL);
    }

    public void OpenRate()
    {
        Application.OpenURL(rateURL);
    }

    public void TouchBlockOn()
    {
        touchBlock.SetActive(true);
    }

    public void TouchBlockOff()
    {
        touchBlock.SetActive(false);
    }

    /// <summary>
    /// The wipe plays in first; the game scene loads once it covers the screen.
    /// </summary>
    public void LoadGameScene()
    {
        mainSceneChange.gameObject.SetActive(true);
        StartCoroutine(LoadGameSceneCoroutine());
    }

    private IEnumerator LoadGameSceneCoroutine()
    {
        // If isChangeOnOver never becomes true the scene never loads.
        yield return new WaitUntil(() => mainSceneChange.isChangeOnOver);
        SceneManager.LoadScene(gameSceneName);
    }
}
