using UnityEngine;
using UnityEngine.SceneManagement;

public class UIMainManager : MonoBehaviour
{
    public static UIMainManager Instance;

    public string faceBookURL;
    public string rateURL;
    public GameObject touchBlock;
    public string gameSceneName = "GameScene";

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

    public void LoadGameScene()
    {
        SceneManager.LoadScene(gameSceneName);
    }
}
