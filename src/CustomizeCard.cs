/*
 * Drives one character card: it flips the card between back and front as it gains or loses focus,
 * and it holds the card's type, prices and ownership flags. SetCharacter must run before the card
 * is focused, because it stores the front sprite in reservefront, which TurnCardCoroutine later
 * shows. SetCharacter ends by recomputing ownership in CheckCardStatus. FocusOn and FocusOff start
 * DOTween scale and rotation tweens plus a coroutine that swaps front and back visuals once the
 * rotation crosses a threshold. Clicks on the card or its info button call InfoPopupOn on the
 * CardCenterChecker found in a parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class CustomizeCard : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake. This field hides the inherited Component.transform, so every use below
	/// reads this cached value.
	/// </summary>
	[HideInInspector]
	public Transform transform;

	/// <summary>
	/// SetCharacter overwrites both prices for each handled type, so these initializers hold only
	/// until it runs.
	/// </summary>
	public ObscuredInt myPrice = 500;
	public float myInappPrice = 0.99f;
    public bool isInAppItem = false;
	/// <summary>
	/// isHave and isCanBuy are written only by CheckCardStatus in this class.
	/// </summary>
	public bool isHave = false;
	public bool isCanBuy = false;

	private Button myButton;
	public Button infoButton;
	public Image myImage;
	public Image bgImage;

	public GameObject maskImage;
	public Image emblemImage;
	public Text textImage;

	public CHARACTERTYPE myType;

	[SerializeField]
	private Sprite allIcon;
	[SerializeField]
	private Sprite meleeIcon;
	[SerializeField]
	private Sprite magicIcon;

	[SerializeField]
	private Sprite cardFront;
	[SerializeField]
	private Sprite cardBack;

	[SerializeField]
	[Header ("CharacterType")]
	private Sprite archerCard;
	[SerializeField]
	private Sprite babarianCard;
	[SerializeField]
	private Sprite berserkerCard;
	[SerializeField]
	private Sprite druidCard;
	[SerializeField]
	private Sprite elementalCard;
	[SerializeField]
	private Sprite fighterCard;
	[SerializeField]
	private Sprite grimreaperCard;
	[SerializeField]
	private Sprite healerCard;
	[SerializeField]
	private Sprite jokerCard;
	[SerializeField]
	private Sprite mageCard;
	[SerializeField]
	private Sprite mageWarriorCard;
	[SerializeField]
	private Sprite musicanCard;
	[SerializeField]
	private Sprite necroCard;
	[SerializeField]
	private Sprite thiefCard;
	[SerializeField]
	private Sprite warriorCard;

	private CardCenterChecker ccc;

	/// <summary>
	/// Front artwork chosen by SetCharacter. It reaches the screen only when TurnCardCoroutine
	/// copies it into myImage.
	/// </summary>
	private Sprite reservefront;

	/// <summary>
	/// Resting and focused scales: focusing tweens from 1 to 1.5 over 0.6 seconds, and unfocusing
	/// tweens back.
	/// </summary>
	private float focusOffScale = 1f;
	private float focusOnScale = 1.5f;

	public bool Buy()
	{
		return true;
	}

	// Use this for initialization
	void Awake ()
	{
        isInAppItem = true;
		transform = GetComponent<Transform> ();

		// ccc is null when no parent has a CardCenterChecker. In that case the card button gets no
		// listener.
		ccc = GetComponentInParent<CardCenterChecker> ();

		myButton = GetComponent<Button> ();
		if (ccc != null) {
			myButton.onClick.AddListener (ccc.InfoPopupOn);
		}
		// The info button starts hidden and is shown only when the card turns face up.
		if (infoButton) {
			infoButton.gameObject.SetActive (false);
			infoButton.onClick.AddListener (ccc.InfoPopupOn);
		}
	}

	/// <summary>
	/// Every enable resets the card face-down: resting scale, 180 degrees about Y, front-only
	/// elements hidden and the back background shown. The card button is also disabled, so an
	/// unfocused card can't be clicked.
	/// </summary>
	void OnEnable()
	{
		transform.localScale = new Vector3 (focusOffScale, focusOffScale, focusOffScale);
		transform.localRotation = Quaternion.Euler (0, 180, 0);

		if (myImage) {
			if (maskImage) {
				maskImage.SetActive (false);
			}
			if (textImage) {
				textImage.gameObject.SetActive (false);
			}

			if (bgImage) {
				bgImage.sprite = cardBack;
			}
		}
		if (infoButton) {
			infoButton.gameObject.SetActive (false);
		}
		if (emblemImage) {
			emblemImage.gameObject.SetActive (false);
		}
		if (myButton) {
			myButton.enabled = false;
		}
	}
	public void FocusOn()
	{
		// Stopping coroutines first cancels a pending TurnOffCardCoroutine from an earlier
		// FocusOff. Without this, that coroutine could hide the front after this turn shows it.
		StopAllCoroutines ();
		transform.DOScale (focusOnScale, 0.6f).SetEase(Ease.OutCubic);
		// SetUpdate(true) runs the rotation on unscaled time, so it still turns while
		// Time.timeScale is 0. The scale tween has no such call and follows scaled time.
		transform.DOLocalRotateQuaternion (Quaternion.Euler(0f, 0f, 0f), 0.6f).SetUpdate(true).SetEase(Ease.OutBack);
		
		StartCoroutine (TurnCardCoroutine ());
		if (myButton) {
			// The card becomes clickable at once, before the turn finishes.
			myButton.enabled = true;
		}
	}
	public void FocusOff()
	{
		StopAllCoroutines ();
		transform.DOScale (focusOffScale, 0.6f).SetEase(Ease.OutCubic);
		transform.DOLocalRotateQuaternion (Quaternion.Euler(0f, 180f, 0f), 0.6f).SetUpdate(true).SetEase(Ease.OutBack);

		// Mirror of FocusOn: the back is restored once the card has turned far enough away.
		StartCoroutine (TurnOffCardCoroutine ());
		if (myButton) {
			myButton.enabled = false;
		}
	}
	/// <summary>
	/// Restarts the focus animation from a fixed state: it snaps to resting scale and face-on
	/// rotation, kills running tweens on this transform, then grows again. The rotation already
	/// equals the tween target, so only the scale visibly changes, and the coroutine's condition (y
	/// = 0) is already met.
	/// </summary>
	public void FocusReOn()
	{
		transform.localScale = new Vector3 (focusOffScale, focusOffScale, focusOffScale);
		transform.localRotation = Quaternion.identity;
		transform.DOKill ();
		transform.DOScale (focusOnScale, 0.6f).SetEase(Ease.OutCubic);
		transform.DOLocalRotateQuaternion (Quaternion.Euler(0f, 0f, 0f), 0.6f).SetUpdate(true).SetEase(Ease.OutBack);

		StartCoroutine (TurnCardCoroutine ());
	}
	private IEnumerator TurnCardCoroutine()
	{
		// For a pure Y rotation, the quaternion y goes from 1 at 180 degrees to 0 at 0 degrees. y
		// drops to 0.5 at 60 degrees from face-on, so the front appears once the turn is about
		// two-thirds done.
		yield return new WaitUntil (() => transform.localRotation.y <= 0.5f);
		if (emblemImage) {
			emblemImage.gameObject.SetActive (true);
		}
		if (infoButton) {
			infoButton.gameObject.SetActive (true);
		}
		if (myImage) {
			if (maskImage) {
				maskImage.SetActive (true);
			}
			if (textImage) {
				textImage.gameObject.SetActive (true);
			}
			// The front art is applied only here, which is why reservefront must be set
			// beforehand.
			myImage.sprite = reservefront;
			if (bgImage) {
				bgImage.sprite = cardFront;
			}
		}
	}
	private IEnumerator TurnOffCardCoroutine()
	{
		// Fires once the card has turned more than 60 degrees away from face-on. myImage.sprite is
		// left as it is; the next turn sets it again from reservefront.
		yield return new WaitUntil (() => transform.localRotation.y > 0.5f);
		if (emblemImage) {
			emblemImage.gameObject.SetActive (false);
		}
		if (infoButton) {
			infoButton.gameObject.SetActive (false);
		}
		if (myImage) {
			if (maskImage) {
				maskImage.SetActive (false);
			}
			if (textImage) {
				textImage.gameObject.SetActive (false);
			}
			if (bgImage) {
				bgImage.sprite = cardBack;
			}
		}
	}

	/// <summary>
	/// Marks the card owned when PlayerInfo reports myType unlocked. Otherwise it sets a different
	/// tint and makes the card buyable only when the lower-valued types checked below are all
	/// unlocked.
	/// </summary>
	public void CheckCardStatus()
	{
		if (PlayerInfo.Instance.CheckUnLockCharacter (myType)) {
			myImage.color = Color.white;
			isHave = true;
		} else {
			myImage.color = myColor.GetColor (40, 40, 40, 255);

			isCanBuy = true;

			// The loop stops at i > 0, so enum value 0 is never checked. For example, a type with
			// value 4 checks 3, 2 and 1 and is buyable only if all three are unlocked. A type with
			// value 1 or 0 skips the loop and stays buyable.
			for (int i = (int)myType - 1; i > 0; i--) {
				if (!PlayerInfo.Instance.CheckUnLockCharacter ((CHARACTERTYPE)i)) {
					isCanBuy = false;
					break;
				}
			}

			isHave = false;
		}
	}
	/// <summary>
	/// Stores the type, sets the name text, and picks front art, emblem and both prices. It then
	/// calls CheckCardStatus so the flags match the new type.
	/// </summary>
	public void SetCharacter(CHARACTERTYPE type)
	{
		myType = type;

		if (textImage) {
			textImage.text = PlayerInfo.Instance.GetCharacterTypeText (myType);
		}

		// Prices fall into three tiers, 500, 1000 and 1500. The 500 and 1000 tiers use 0.99 and
		// the 1500 tier uses 1.99. A type with no case keeps the previous art, emblem and prices.
		switch (myType) {
		case CHARACTERTYPE.MAGE:
			// An unassigned card sprite leaves reservefront unchanged, so the front would show the
			// previous type's art.
			if (mageCard) {
				reservefront = mageCard;
			}
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			myPrice = 500;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.BERSERKER:
			if (berserkerCard) {
				reservefront = berserkerCard;
			}
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}

			myPrice = 1000;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.WARRIOR:
			if (warriorCard) {
				reservefront = warriorCard;
			}
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}

			myPrice = 500;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.ARCHER:
			if (archerCard) {
				reservefront = archerCard;
			}
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}

			myPrice = 500;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.HEALER:
			if (healerCard) {
				reservefront = healerCard;
			}
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			myPrice = 1000;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.THIEF:
			if (thiefCard) {
				reservefront = thiefCard;
			}
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}

			myPrice = 500;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.GRIMREAPER:
			if (grimreaperCard) {
				reservefront = grimreaperCard;
			}
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			myPrice = 1000;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.JOKER:
			if (jokerCard) {
				reservefront = jokerCard;
			}
			if (emblemImage) {
				emblemImage.sprite = allIcon;
			}

			myPrice = 1500;
			myInappPrice = 1.99f;
			break;
		case CHARACTERTYPE.NECRO:
			if (necroCard) {
				reservefront = necroCard;
			}
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			myPrice = 1500;
			myInappPrice = 1.99f;
			break;
		case CHARACTERTYPE.BABARIAN:
			if (babarianCard) {
				reservefront = babarianCard;
			}
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}

			myPrice = 500;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.DRUID:
			if (druidCard) {
				reservefront = druidCard;
			}
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			myPrice = 1000;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.ELEMENTALMASTER:
			if (elementalCard) {
				reservefront = elementalCard;
			}
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			myPrice = 1500;
			myInappPrice = 1.99f;
			break;
		case CHARACTERTYPE.MAGEWARRIOR:
			if (mageWarriorCard) {
				reservefront = mageWarriorCard;
			}
			if (emblemImage) {
				emblemImage.sprite = allIcon;
			}

			myPrice = 1500;
			myInappPrice = 1.99f;
			break;
		case CHARACTERTYPE.MUSICIAN:
			if (musicanCard) {
				reservefront = musicanCard;
			}
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			myPrice = 1000;
			myInappPrice = 0.99f;
			break;
		case CHARACTERTYPE.FIGHTER:
			if (fighterCard) {
				reservefront = fighterCard;
			}
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}

			myPrice = 500;
			myInappPrice = 0.99f;
			break;
		}

		// Runs last so the ownership flags reflect the type just stored.
		CheckCardStatus ();
	}
}
