/*
 * Shows a skill cut-in with a character portrait and a background chosen by character type, then
 * removes itself when its animation ends. Callers set the images through SetCharacterType.
 * Enabling the object starts CheckOverAnimation, which blocks touch input while the Animator's
 * current state on layer 0 plays through once. It then unblocks touch, moves the object under the
 * "SkillCutScene" pool entry when one exists, and destroys it. The touch block and unblock form a
 * pair inside that one coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillCutScene : MonoBehaviour
{
    public Image bgImage;
    public Image charImgae;
    /// <summary>
    /// Polled every frame by CheckOverAnimation; the cut-in finishes only once this is assigned and
    /// its state reaches the end of its first play.
    /// </summary>
    public Animator anim;

    /// <summary>
    /// Three background styles shared by the character types: melee, magic, and a separate one used
    /// only by JOKER.
    /// </summary>
    [SerializeField] private Sprite meleeBG;
    [SerializeField] private Sprite magicBG;
    [SerializeField] private Sprite randomBG;

    /// <summary>
    /// One portrait per character type; an unassigned portrait leaves the image's current sprite in
    /// place.
    /// </summary>
    [Header("CharacterType")]
    [SerializeField] private Sprite archerSprite;
    [SerializeField] private Sprite babarianSprite;
    [SerializeField] private Sprite berserkerSprite;
    [SerializeField] private Sprite druidSprite;
    [SerializeField] private Sprite elementalSprite;
    [SerializeField] private Sprite fighterSprite;
    [SerializeField] private Sprite grimreaperSprite;
    [SerializeField] private Sprite healerSprite;
    [SerializeField] private Sprite jokerSprite;
    [SerializeField] private Sprite mageSprite;
    [SerializeField] private Sprite mageWarriorSprite;
    [SerializeField] private Sprite musicanSprite;
    [SerializeField] private Sprite necroSprite;
    [SerializeField] private Sprite thiefSprite;
    [SerializeField] private Sprite warriorSprite;

    private void OnEnable()
    {
        StartCoroutine(CheckOverAnimation());
    }

    private IEnumerator CheckOverAnimation()
    {
        // One frame passes before touch is blocked and the animator state is first read.
        yield return null;
        // Touch stays blocked from here until the state finishes playing.
        UIManager.Instance.TouchBlockOn();
        while (true)
        {
            if (anim)
            {
                // normalizedTime counts completed plays of the state, so 1.0 is the end of the
                // first pass; a looping state still ends the wait at that point.
                if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    break;
                }
            }
            yield return null;
        }

        UIManager.Instance.TouchBlockOff();

        // The object is moved under the pool's entry before Destroy; with no entry it is destroyed
        // where it is.
        if (ObjectPoolManager.ContainsKeyTable("SkillCutScene"))
        {
            transform.SetParent(ObjectPoolManager.Instance.objectPoolTable["SkillCutScene"].transform);
        }

        Destroy(gameObject);
    }

    #region SetCharactor

    /// <summary>
    /// Picks a portrait and background for charType. Only the portrait assignment checks its sprite
    /// field; the background is set whenever bgImage exists. Types with no case leave both images
    /// as they were. num is read only for MAGEWARRIOR.
    /// </summary>
    public void SetCharacterType(CHARACTERTYPE charType, int num = 1)
    {
        switch (charType)
        {
            case CHARACTERTYPE.MAGE:
                if (charImgae && mageSprite)
                {
                    charImgae.sprite = mageSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = magicBG;
                }
                break;

            // Melee background: BERSERKER, WARRIOR, ARCHER, THIEF, BABARIAN and FIGHTER. Magic
            // background: MAGE, HEALER, GRIMREAPER, NECRO, DRUID, ELEMENTALMASTER and MUSICIAN.
            case CHARACTERTYPE.BERSERKER:
                if (charImgae && berserkerSprite)
                {
                    charImgae.sprite = berserkerSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = meleeBG;
                }
                break;

            case CHARACTERTYPE.WARRIOR:
                if (charImgae && warriorSprite)
                {
                    charImgae.sprite = warriorSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = meleeBG;
                }
                break;

            case CHARACTERTYPE.ARCHER:
                if (charImgae && archerSprite)
                {
                    charImgae.sprite = archerSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = meleeBG;
                }
                break;

            case CHARACTERTYPE.HEALER:
                if (charImgae && healerSprite)
                {
                    charImgae.sprite = healerSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = magicBG;
                }
                break;

            case CHARACTERTYPE.THIEF:
                if (charImgae && thiefSprite)
                {
                    charImgae.sprite = thiefSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = meleeBG;
                }
                break;

            case CHARACTERTYPE.GRIMREAPER:
                if (charImgae && grimreaperSprite)
                {
                    charImgae.sprite = grimreaperSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = magicBG;
                }
                break;

            // The only case that uses randomBG.
            case CHARACTERTYPE.JOKER:
                if (charImgae && jokerSprite)
                {
                    charImgae.sprite = jokerSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = randomBG;
                }
                break;

            case CHARACTERTYPE.NECRO:
                if (charImgae && necroSprite)
                {
                    charImgae.sprite = necroSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = magicBG;
                }
                break;

            case CHARACTERTYPE.BABARIAN:
                if (charImgae && babarianSprite)
                {
                    charImgae.sprite = babarianSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = meleeBG;
                }
                break;

            case CHARACTERTYPE.DRUID:
                if (charImgae && druidSprite)
                {
                    charImgae.sprite = druidSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = magicBG;
                }
                break;

            case CHARACTERTYPE.ELEMENTALMASTER:
                if (charImgae && elementalSprite)
                {
                    charImgae.sprite = elementalSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = magicBG;
                }
                break;

            // The background depends on num: 1 (the default) gives meleeBG, and any other value,
            // for example 2, gives magicBG.
            case CHARACTERTYPE.MAGEWARRIOR:
                if (charImgae && mageWarriorSprite)
                {
                    charImgae.sprite = mageWarriorSprite;
                }
                if (num == 1)
                {
                    if (bgImage)
                    {
                        bgImage.sprite = meleeBG;
                    }
                }
                else
                {
                    if (bgImage)
                    {
                        bgImage.sprite = magicBG;
                    }
                }
                break;

            case CHARACTERTYPE.MUSICIAN:
                if (charImgae && musicanSprite)
                {
                    charImgae.sprite = musicanSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = magicBG;
                }
                break;

            case CHARACTERTYPE.FIGHTER:
                if (charImgae && fighterSprite)
                {
                    charImgae.sprite = fighterSprite;
                }
                if (bgImage)
                {
                    bgImage.sprite = meleeBG;
                }
                break;
        }
    }

    #endregion SetCharactor
}
