/*
 * Copies the player's coin total into the attached Text every frame, in LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

// 토탈 재화량 표기
public class GoldText : MonoBehaviour
{
    private Text myText;

    private void Awake()
    {
        myText = this.GetComponent<Text>();
    }


    void LateUpdate()
    {
        myText.text = PlayerInfo.Instance.Coin.ToString();
    }


}
