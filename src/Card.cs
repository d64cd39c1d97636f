/*
 * A face-down card is turned 180° about Y, shows backSprite with its face elements hidden, and has
 * its button off. TurnCard swaps in the front and the picture for the type, then tweens back to
 * identity, and only then can it be clicked. CardAbility applies the chosen reward to GameManager,
 * the party or PlayerInfo.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stage-clear reward card: dealt face down by SetCard, turned face up by TurnCard, and picked
/// through cardButton (StageClearPopup.SelectedCard).
/// </summary>
public class Card : MonoBehaviour
{
    public Button cardButton;
    public Image myImage;
    public Image myMaskImage;
    public Image insideImage;
    public Text cardText;
    public Image emblumImg;
    public Sprite backSprite;
    public Sprite frontSprite;
    public Sprite[] cardSprites;
    public CARDTYPE myType;
    public float healAmount = 1f;
    public int coinAmount = 50;

    private void Awake()
    {
        // The popup is looked up at click time, so the card must sit under a StageClearPopup when
        // clicked.
        cardButton.onClick.AddListener(() => GetComponentInParent<StageClearPopup>().SelectedCard(this));
    }

    /// <summary>
    /// Also undoes the fade and shrink a previous pick left on the card.
    /// </summary>
    public void SetCard(CARDTYPE type)
    {
        myType = type;
        transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        transform.localScale = Vector3.one;
        myImage.sprite = backSprite;
        myImage.color = Color.white;
        myMaskImage.color = Color.white;
        insideImage.color = Color.white;
        cardText.color = myColor.GetColor(214, 171, 87);
        emblumImg.color = myColor.GetColor(214, 171, 87);
        ShowFront(false);
        // Disabled until TurnCard, so a face-down card cannot be picked.
        cardButton.enabled = false;
    }

    public void TurnCard()
    {
        myImage.sprite = frontSprite;
        // cardSprites is indexed by the enum's integer value, so its order must follow CARDTYPE.
        insideImage.sprite = cardSprites[(int)myType];
        cardText.text = CardText();
        ShowFront(true);
        // SetUpdate(true) lets the 0.3 s turn run while the time scale is paused.
        transform.DOLocalRotateQuaternion(Quaternion.identity, 0.3f).SetUpdate(true);
        cardButton.enabled = true;
    }

    /// <summary>
    /// Runs while the game is still paused.
    /// </summary>
    public void CardAbility()
    {
        switch (myType)
        {
            case CARDTYPE.PHYSICSUP:
                // Multipliers start at 1 in GameManager, so one pick takes 1 to 2 and a second
                // takes it to 3.
                GameManager.Instance.PHYSICSDAMAGEUP += 1f;
                break;
            case CARDTYPE.MAGICUP:
                GameManager.Instance.MAGICDAMAGEUP += 1f;
                break;
            case CARDTYPE.HEAL:
                foreach (Character character in GameManager.Instance.characterBarGroup.characterList)
                {
                    // Heal clamps at each hero's maxHp.
                    character.Heal(healAmount);
                }
                break;
            case CARDTYPE.SKILLCHARGE:
                GameManager.Instance.characterBarGroup.AddSkillCoolTimeAllCharacter();
                break;
            case CARDTYPE.COIN:
                PlayerInfo.Instance.Coin += coinAmount;
                break;
        }
    }

    public void CardAbility2()
    {
        // No card effect needs running time.
    }

    private void ShowFront(bool isOn)
    {
        myMaskImage.gameObject.SetActive(isOn);
        insideImage.gameObject.SetActive(isOn);
        cardText.gameObject.SetActive(isOn);
        emblumImg.gameObject.SetActive(isOn);
    }

    private string CardText()
    {
        switch (myType)
        {
            case CARDTYPE.PHYSICSUP: return "PHYSICAL DAMAGE UP";
            case CARDTYPE.MAGICUP: return "MAGIC DAMAGE UP";
            case CARDTYPE.HEAL: return "HEAL " + healAmount;
            case CARDTYPE.SKILLCHARGE: return "SKILL CHARGE";
            // Covers COIN and any other type, e.g. "50 COIN" with the default amount.
            default: return coinAmount + " COIN";
        }
    }
}
