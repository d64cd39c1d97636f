/*
 * Fills a character information popup for one chosen character type. SetCharacter is the only
 * entry point. It writes the display name from PlayerInfo, swaps the portrait, and switches
 * between a two-row and a three-row layout through OnDouble or OnTriple. It then fills each row
 * with a sprite and two strings and sets an emblem sprite. All sprites come from
 * inspector-assigned fields, and anything a case does not touch keeps what an earlier call set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CardInfoPopup : MonoBehaviour
{
	[SerializeField]
	private Image bg;

	/// <summary>
	/// Portrait target. Each case of SetCharacter replaces its sprite with the matching
	/// illustration below.
	/// </summary>
	[SerializeField]
	private Image charManjuImage;
	[SerializeField]
	private Image emblemImage;
	[SerializeField]
	private Text charName;

	/// <summary>
	/// One portrait per character type. A case leaves the current portrait in place when its field
	/// is unassigned, because both the image and the sprite must test non-null before the swap.
	/// </summary>
	[SerializeField]
	[Header ("CharacterType")]
	private Sprite archerIllust;
	[SerializeField]
	private Sprite babarianIllust;
	[SerializeField]
	private Sprite berserkerIllust;
	[SerializeField]
	private Sprite druidIllust;
	[SerializeField]
	private Sprite elementalIllust;
	[SerializeField]
	private Sprite fighterIllust;
	[SerializeField]
	private Sprite grimreaperIllust;
	[SerializeField]
	private Sprite healerIllust;
	[SerializeField]
	private Sprite jokerIllust;
	[SerializeField]
	private Sprite mageIllust;
	[SerializeField]
	private Sprite mageWarriorIllust;
	[SerializeField]
	private Sprite musicanIllust;
	[SerializeField]
	private Sprite necroIllust;
	[SerializeField]
	private Sprite thiefIllust;
	[SerializeField]
	private Sprite warriorIllust;

	/// <summary>
	/// Two-row and three-row layouts. doubleInfos needs at least two entries and triplenfos at
	/// least three, because SetCharacter writes those indexes directly without checking the array
	/// lengths.
	/// </summary>
	[SerializeField]
	[Header ("Objects")]
	private GameObject doubleInfoObj;
	[SerializeField]
	private InfoObject[] doubleInfos;
	[SerializeField]
	private GameObject tripleInfoObj;
	[SerializeField]
	private InfoObject[] triplenfos;

	/// <summary>
	/// Emblem sprites. Each case of SetCharacter picks one of magicIcon, meleeIcon or allIcon for
	/// its character type.
	/// </summary>
	[Header ("Sprites")]
	[SerializeField]
	private Sprite magicIcon;
	[SerializeField]
	private Sprite meleeIcon;
	[SerializeField]
	private Sprite allIcon;

	/// <summary>
	/// Ball sprites. In every case the ball sprite goes into row 0 of the layout being filled.
	/// </summary>
	[Header ("Sprites/Ball")]
	[SerializeField]
	private Sprite advenBall;
	[SerializeField]
	private Sprite archerBall;
	[SerializeField]
	private Sprite babaBall;
	[SerializeField]
	private Sprite berserkerBall;
	[SerializeField]
	private Sprite druidBall;
	[SerializeField]
	private Sprite elementalBall;
	[SerializeField]
	private Sprite fighterBall;
	[SerializeField]
	private Sprite healerBall;
	[SerializeField]
	private Sprite jokerBall;
	[SerializeField]
	private Sprite magicianBall;
	[SerializeField]
	private Sprite museBall;
	[SerializeField]
	private Sprite necroBall;
	[SerializeField]
	private Sprite thiefBall;
	[SerializeField]
	private Sprite reaperBall;
	[SerializeField]
	private Sprite mageSwordBall;

	/// <summary>
	/// Skill icons for the rows after the ball row. Types with two skills use the _1 and _2
	/// variants in rows 1 and 2.
	/// </summary>
	[Header ("Sprites/Skill")]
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

	/// <summary>
	/// Shows the two-row layout and hides the three-row one. Each object is tested first, so a
	/// missing one is skipped instead of throwing. Unity's bool test on an Object is false for null
	/// or destroyed objects.
	/// </summary>
	private void OnDouble()
	{
		if (tripleInfoObj) {
			tripleInfoObj.SetActive (false);
		}

		if (doubleInfoObj) {
			doubleInfoObj.SetActive (true);
		}
	}

	/// <summary>
	/// Mirror of OnDouble. With both layout objects assigned, only one layout is active after
	/// either call, so showing characters one after another never leaves both visible.
	/// </summary>
	private void OnTriple()
	{
		if (tripleInfoObj) {
			tripleInfoObj.SetActive (true);
		}

		if (doubleInfoObj) {
			doubleInfoObj.SetActive (false);
		}
	}

	/// <summary>
	/// Refreshes the popup for charType. Each case runs in the same order: portrait, layout switch,
	/// row contents, emblem. The switch has no default, so a type without a case updates only the
	/// name and keeps the portrait, rows and emblem from the previous call.
	/// </summary>
	public void SetCharacter(CHARACTERTYPE charType)
	{
		// The name is written before the switch, so it changes even for a type that no case
		// handles.
		if (charName) {
			charName.text = PlayerInfo.Instance.GetCharacterTypeText (charType);
		}

		// BERSERKER, NECRO and MAGEWARRIOR use the three-row layout: one ball row and two skill
		// rows. Every other case uses two rows, ball then skill. For example, MAGE puts
		// magicianBall with "FireBall" in row 0 and mageIcon with "Fire Shot" in row 1, under
		// magicIcon.
		switch (charType) {
		case CHARACTERTYPE.MAGE:
			if (charManjuImage && mageIllust) {
				charManjuImage.sprite = mageIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (magicianBall, "FireBall", "Splash damage");
			doubleInfos [1].Setting( mageIcon, "Fire Shot", "Shoot 5 Fire");


			// The emblem tests only the target image, not the sprite field, so an unassigned icon
			// field is written as null.
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}

			break;
		case CHARACTERTYPE.BERSERKER:
			if (charManjuImage && berserkerIllust) {
				charManjuImage.sprite = berserkerIllust;
			}

			OnTriple ();
			// Descriptions contain \n, so the Text shows them over several lines.
			triplenfos [0].Setting (berserkerBall, "CriticalBall", "Chance of critical damage\n& critical chance");
			triplenfos [1].Setting (berserker_1Icon, "Blood Strike", "Strikes enemy\nlooses some HP");
			triplenfos [2].Setting (berserker_2Icon, "Blood Recovery", "Recovers some HP");

			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}
			break;
		case CHARACTERTYPE.WARRIOR:
			if (charManjuImage && warriorIllust) {
				charManjuImage.sprite = warriorIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (advenBall, "GrowthBall", "Grows in size and\ndamage when received\nby The Brave");
			doubleInfos [1].Setting (adventurerIcon, "Bastard Sword", "a single sword attack");

			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}
			break;
		case CHARACTERTYPE.ARCHER:
			if (charManjuImage && archerIllust) {
				charManjuImage.sprite = archerIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (archerBall, "MultiBall", "More balls when\nreceived by The Archer\nLow damage");
			doubleInfos [1].Setting (archerIcon, "Multi Shot", "Shoots multiple arrows at\nonce");

			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}

			break;
		case CHARACTERTYPE.HEALER:
			if (charManjuImage && healerIllust) {
				charManjuImage.sprite = healerIllust;
			}

			// HEALER uses two rows and the magic emblem, like MAGE.
			OnDouble ();
			doubleInfos [0].Setting (healerBall, "HealBall", "Heals receiving hero\nNeeds to be charged\nby hitting enemies");
			doubleInfos [1].Setting (healerIcon, "PartyHeal", "Heals all heroes");
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}
			break;
		case CHARACTERTYPE.THIEF:
			if (charManjuImage && thiefIllust) {
				charManjuImage.sprite = thiefIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (thiefBall, "GoldBall", "Steals gold from enemies");
			doubleInfos [1].Setting (thiefIcon, "Poison Knife", "Throw a poison knife\nPoison damage over time");

			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}
			break;
		case CHARACTERTYPE.GRIMREAPER:
			if (charManjuImage && grimreaperIllust) {
				charManjuImage.sprite = grimreaperIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (reaperBall, "DeathBall", "Chance of sudden death\n(2%)");
			doubleInfos [1].Setting (reaperIcon, "Die…", "Attacks whole map\nwith sickle");
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}
			break;
		case CHARACTERTYPE.JOKER:
			if (charManjuImage && jokerIllust) {
				charManjuImage.sprite = jokerIllust;
			}

			// JOKER is one of the two types that get allIcon; the other is MAGEWARRIOR.
			OnDouble ();
			doubleInfos [0].Setting (jokerBall, "RandomBall", "Random ball !");
			doubleInfos [1].Setting (jokerIcon, "Surprise!", "Random skill");
			if (emblemImage) {
				emblemImage.sprite = allIcon;
			}
			break;
		case CHARACTERTYPE.NECRO:
			if (charManjuImage && necroIllust) {
				charManjuImage.sprite = necroIllust;
			}

			OnTriple ();
			triplenfos [0].Setting (necroBall, "DestroyBall", "Destroys all bricks");
			triplenfos [1].Setting (necro_1Icon, "Summon", "Summons giant undead");
			triplenfos [2].Setting (necro_2Icon, "Bone Barrier", "Summon bones to\nblock back");
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}
			break;
		case CHARACTERTYPE.BABARIAN:
			if (charManjuImage && babarianIllust) {
				charManjuImage.sprite = babarianIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (babaBall, "HeavyBall", "Slow speed, high damage\nSpeed & damage up\nwhen received \nby The Barbarian");
			doubleInfos [1].Setting (babarianIcon, "Tornado", "Spins forward with axe");
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}
			break;
		case CHARACTERTYPE.DRUID:
			if (charManjuImage && druidIllust) {
				charManjuImage.sprite = druidIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (druidBall, "IvyBall", "Ivy slows enemies when hit");
			doubleInfos [1].Setting (druidIcon, "Beast", "Bear rampage!");
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}
			break;
		case CHARACTERTYPE.ELEMENTALMASTER:
			if (charManjuImage && elementalIllust) {
				charManjuImage.sprite = elementalIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (elementalBall, "TimeBall", "Freezes enemies");
			doubleInfos [1].Setting (elementalIcon, "High Magic", "Activate\nMetor or Blizzard");
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}
			break;
		case CHARACTERTYPE.MAGEWARRIOR:
			if (charManjuImage && mageWarriorIllust) {
				charManjuImage.sprite = mageWarriorIllust;
			}

			OnTriple ();
			triplenfos [0].Setting (mageSwordBall, "TargetBall", "Targets enemies\nDamage up when received\nby The Magic Knight");
			triplenfos [1].Setting (mageWarrior_1Icon, "Sprint Slash", "Moves forward and slash");
			triplenfos [2].Setting (mageWarrior_2Icon, "Magic Blast", "Blast of magic\nConstant damage");
			if (emblemImage) {
				emblemImage.sprite = allIcon;
			}
			break;
		case CHARACTERTYPE.MUSICIAN:
			if (charManjuImage && musicanIllust) {
				charManjuImage.sprite = musicanIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (museBall, "ChargeBall", "Charges skill gauge\nof receiving hero");
			doubleInfos [1].Setting (museIcon, "Ball Buff", "All ball damage up");
			if (emblemImage) {
				emblemImage.sprite = magicIcon;
			}
			break;
		case CHARACTERTYPE.FIGHTER:
			if (charManjuImage && fighterIllust) {
				charManjuImage.sprite = fighterIllust;
			}

			OnDouble ();
			doubleInfos [0].Setting (fighterBall, "FlashBall", "High speed, High damage");
			doubleInfos [1].Setting (fighterIcon, "Punch", "Punches enemy\n1~5 times");
			if (emblemImage) {
				emblemImage.sprite = meleeIcon;
			}
			break;
		}
	}
}
