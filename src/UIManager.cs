/*
 * Game-scene UI reached through the static Instance: shows and hides the touch blocker, black
 * screen and movement UI, hides the skill UI group, and adds skill cut-scenes. AddSkillCutScene
 * takes a pooled "SkillCutScene" object at cutSceneParent's position, parents it there and passes
 * the character type and number to its SkillCutScene component.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject touchBlock;
    public GameObject blackScreen;
    public GameObject forMoveUI;
    public SkillUIGroup skillUIGroup;
    public Transform cutSceneParent;

    private void Awake()
    {
        Instance = this;
    }

    public void AddSkillCutScene(CHARACTERTYPE type, int num)
    {
        GameObject obj;
        // When the pool yields no object nothing is added and no error is raised.
        if (ObjectPoolManager.TryGetNextObject("SkillCutScene", cutSceneParent.position, Quaternion.identity, out obj))
        {
            obj.transform.SetParent(cutSceneParent);
            obj.GetComponent<SkillCutScene>().SetCharacterType(type, num);
        }
    }

    public void OffSkillUIGroup()
    {
        skillUIGroup.gameObject.SetActive(false);
    }

    public void TouchBlockOn()
    {
        touchBlock.SetActive(true);
    }

    public void TouchBlockOff()
    {
        touchBlock.SetActive(false);
    }

    public void BlackScreenOn()
    {
        blackScreen.SetActive(true);
    }

    public void BlackScreenOff()
    {
        blackScreen.SetActive(false);
    }

    public void ForMoveUIOff()
    {
        forMoveUI.SetActive(false);
    }

    public void ForMoveUIOn()
    {
        forMoveUI.SetActive(true);
    }
}
