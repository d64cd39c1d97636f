/*
 * Drives one on-screen skill button for a character. SetCharacter links the button to a character,
 * picks the icon from the character's type and skill slot, and sets the starting enabled state
 * from the character's cooldown ratio. Each frame, Update copies the cooldown onto the top image's
 * fill and turns the button back on once the cooldown is done. OnEnable pops the button in with a
 * tween, and ButtonDisable cancels tweens and resets the scale. Pressing the button goes through
 * Fire, which runs whatever delegate was placed in skillFire.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CharacterSkillButton : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake and used as the target of every scale tween here; Awake runs before OnEnable
    /// on the same object, so it is set by the time the pop-in starts.
    /// </summary>
    [HideInInspector] public Transform transform;
    [SerializeField] private Character myCharacter;

    public Image myBottomImage;
    public Image myTopImage;

    /// <summary>
    /// Cached in Awake. Switching its enabled flag is how the button is locked during cooldown, and
    /// the null checks let the script run on an object without a Button.
    /// </summary>
    private Button   myButton;
    /// <summary>
    /// Set by outside code. Fire does nothing, and plays no sound, while this is null.
    /// </summary>
    public  Action   skillFire;

    // 스킬버튼 이미지들
    public Sprite adventurerIcon;
    public Sprite archerIcon;
    public Sprite babarianIcon;
    public Sprite berserker_1Icon;
    public Sprite berserker_2Icon;
    public Sprite druidIcon;
    public Sprite fighterIcon;
    public Sprite healerIcon;
    public Sprite jokerIcon;
    public Sprite mageIcon;
    public Sprite museIcon;
    public Sprite necro_1Icon;
    public Sprite necro_2Icon;
    public Sprite reaperIcon;
    public Sprite thiefIcon;
    public Sprite elementalIcon;
    public Sprite mageWarrior_1Icon;
    public Sprite mageWarrior_2Icon;


    void Awake()
    {
        myButton  = this.GetComponent<Button>();
        transform = this.GetComponent<Transform>();
    }

    /// <summary>
    /// amount picks the slot: 1 registers this as the character's first skill button, and any other
    /// value registers it as the second. The slot also chooses the icon for types with two skills.
    /// A ratio below 1 means the cooldown is still running, so the button starts disabled; for
    /// example, a ratio of 0.4 disables it and Update re-enables it later.
    /// </summary>
    public void SetCharacter(Character character, int amount = 1)
    {
        myCharacter = character;

        if(amount == 1)
        {
            myCharacter.btnCharSkill = this;

            if(myCharacter)
                SetSkillIcon(myCharacter.myType); // 스킬에 따른 아이콘 설정
        }
        else
        {
            myCharacter.btnCharSkill2 = this;

            if (myCharacter)
                SetSkillIcon(myCharacter.myType,2); // 스킬에 따른 아이콘 설정
        }

        if (myCharacter.SkillCoolRatio() < 1)
            ButtonDisable();
        else
            ButtonEnable();
    }

    void Update()
    {
        if (myTopImage && myCharacter != null)
        {
            // The assignment stores the fill and tests it in one step. A cooldown ratio of 0.25
            // gives a fill of 0.75, and once the ratio reaches 1 the fill falls to zero and the
            // button turns back on. Update only enables; in this class, disabling happens in
            // SetCharacter and OnEnable.
            if((myTopImage.fillAmount = 1 - myCharacter.SkillCoolRatio()) <= 0.00001f)
                ButtonEnable();
        }
    }


    public void ButtonEnable()
    {
        if (myButton)
            myButton.enabled = true;
    }

    /// <summary>
    /// Killing the tweens stops the OnEnable pop-in or any running scale tween. The scale is then
    /// forced to one, so a disabled button is left at full size rather than mid-tween.
    /// </summary>
    public void ButtonDisable()
    {
        if (myButton)
            myButton.enabled = false;

        if (transform)
        {
            transform.DOKill();
            transform.localScale = Vector3.one;
        }
    }

    void ButtonBoing()
    {
        transform.DOScale(1.2f, 0.6f).SetUpdate(true).SetEase(Ease.Linear)
            .OnComplete(() => transform.DOScale(1f, 0.6f).SetUpdate(true).SetEase(Ease.Linear)
            .OnComplete(() => ButtonBoing()));
    }

    /// <summary>
    /// The pop-in from zero runs on unscaled time. If the character is still cooling down,
    /// ButtonDisable kills that pop-in at once and snaps the scale to one.
    /// </summary>
    void OnEnable()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.4f).SetUpdate(true).SetEase(Ease.OutCirc);

        if (myCharacter)
        {
            if (myCharacter.SkillCoolRatio() < 1)
                ButtonDisable();
            else
                ButtonEnable();
        }
    }


    // 캐릭터 스킬 사용
    public void Fire()
    {
        if (skillFire != null)
        {
            skillFire();
            AudioManager.Instance.PlaySFX("ui_skill_use");
        }
    }

    /// <summary>
    /// Both images get the same sprite; the top one is the image whose fill Update drives. Types
    /// with two skills choose by skillNum, and a type with no case leaves spr null, so both images
    /// end up without a sprite.
    /// </summary>
    private void SetSkillIcon(CHARACTERTYPE charType, int skillNum = 1)
    {
        Sprite spr = null;

        switch (charType)
        {
            case CHARACTERTYPE.WARRIOR:
                spr = adventurerIcon;
                break;

            case CHARACTERTYPE.ARCHER:
                spr = archerIcon;
                break;

            case CHARACTERTYPE.BERSERKER:
                if (skillNum == 1)
                    spr = berserker_1Icon;
                else
                    spr = berserker_2Icon;
                break;

            case CHARACTERTYPE.DRUID:
                spr = druidIcon;
                break;

            case CHARACTERTYPE.ELEMENTALMASTER:
                spr = elementalIcon;
                break;

            case CHARACTERTYPE.FIGHTER:
                spr = fighterIcon;
                break;

            case CHARACTERTYPE.GRIMREAPER:
                spr = reaperIcon;
                break;

            case CHARACTERTYPE.HEALER:
                spr = healerIcon;
                break;

            case CHARACTERTYPE.JOKER:
                spr = jokerIcon;
                break;

            case CHARACTERTYPE.MAGE:
                spr = mageIcon;
                break;

            case CHARACTERTYPE.MAGEWARRIOR:
                if(skillNum == 1)
                    spr = mageWarrior_1Icon;
                else
                    spr = mageWarrior_2Icon;

                break;

            case CHARACTERTYPE.MUSICIAN:
                spr = museIcon;
                break;

            case CHARACTERTYPE.NECRO:
                if (skillNum == 1)
                    spr = necro_2Icon;
                else
                    spr = necro_1Icon;
                break;

            case CHARACTERTYPE.THIEF:
                spr = thiefIcon;
                break;

            case CHARACTERTYPE.BABARIAN:
                spr = babarianIcon;
                break;

        }

        myTopImage.sprite = spr;
        myBottomImage.sprite = spr;
    }


}
