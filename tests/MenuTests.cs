/*
 * Loads the main menu scene and checks its moving parts. These are self-ending effects and button
 * presses, the intro animation with the randomly swapped like and rate buttons, and the hero card
 * carousel with its focus, info popup and buy rules. The skin carousel is checked for centring,
 * buy, select and the change to the game scene, and Anima2D assets for keeping their data through
 * Object.Instantiate. MainMenu loads the scene and runs one frame so its objects have started
 * before any assertion. With and Field reach private instance fields by reflection to set up or
 * read asset data that has no public setter.
 */
using System.Linq;
using System.Reflection;
using Anima2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    static void MainMenu()
    {
        SceneManager.LoadScene(Scenes.MainMenu);
        Host.Frame(Frame);
    }

    static void Click(string name)
    {
        // Invokes the button's onClick listeners directly, with no pointer events, so raycast
        // blocking such as TouchBlock is not involved.
        Find<Button>(name).onClick.Invoke();
    }

    [Fact]
    public void EffectsEndThemselvesAndButtonsSpringBack()
    {
        MainMenu();
        GameObject fx = Scenes.New("fx", null, typeof(CFX_Demo_Translate), typeof(CFX_AutoStopLoopedEffect), typeof(SelfInActive));
        fx.GetComponent<ParticleSystem>().Play();
        // The effect keeps playing past 2.4 s and stops by 2.6 s, disabling its translate
        // component. Within 1.5 s more the object deactivates itself.
        Run(2.4f);
        Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
        Run(0.2f);
        Assert.False(fx.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(fx.GetComponent<CFX_Demo_Translate>().enabled);
        Run(1.5f);
        Assert.False(fx.activeSelf);

        GameObject once = Scenes.New("once", null, typeof(SelfInActive2));
        // With isDestroy true and a 1 s delay the object is destroyed. The instance left at its
        // defaults is only deactivated within 4.1 s.
        Scenes.Set(once.GetComponent<SelfInActive2>(), ("isDestroy", true), ("selfdestruct_in", 1f));
        GameObject again = Scenes.New("again", null, typeof(SelfInActive2));
        Run(4.1f);
        Assert.True(once == null);
        Assert.False(again.activeSelf);

        GameObject button = Scenes.New("button", null, typeof(Pressed_Button_Anim));
        button.transform.localScale = new Vector3(2f, 2f, 1f);
        // The frame before Go lets the component start with the 2x scale already set. The press
        // drops y to 1.5, and 0.1 s later the scale is back to exactly 2, 2, 1.
        Host.Frame(Frame);
        button.GetComponent<Pressed_Button_Anim>().Go();
        Assert.Equal(1.5f, button.transform.localScale.y);
        Run(0.1f);
        Assert.Equal(new Vector3(2f, 2f, 1f), button.transform.localScale);

        // Passing true finds the wipe while it is inactive. Activating it runs its closing phase,
        // then its opening phase.
        MainSceneChange wipe = Object.FindObjectOfType<MainSceneChange>(true);
        wipe.gameObject.SetActive(true);
        Run(1.3f);
        Assert.True(wipe.isChangeOnOver);
        // At the end of closing, the children after the first sit at z angles stepping down by
        // 23.33 degrees from 160 to 90. After opening all of them sit at 270 and the wipe has
        // turned itself off.
        Assert.Equal(new[] { 160f, 136.67f, 113.33f, 90f }, wipe.myChildren.Skip(1).Select(t => (float)System.Math.Round(t.localRotation.eulerAngles.z, 2)));
        Run(2f);
        Assert.True(wipe.isChangeOffOver);
        Assert.False(wipe.gameObject.activeSelf);
        Assert.All(wipe.myChildren.Skip(1), t => Assert.Equal(270f, t.localRotation.eulerAngles.z, 1));
    }

    [Fact]
    public void MainMenuIntroAndTheSwappedLikeAndRateButtons()
    {
        MainMenu();
        // After 2 s the intro has settled: the title is at y 830 and full scale, the side buttons
        // are at x -440 and 440, and the flag is unrotated.
        Run(2f);
        Assert.Equal(830f, Find<RectTransform>("Title").anchoredPosition3D.y);
        Assert.Equal(Vector3.one, Find<RectTransform>("Title").localScale);
        Assert.Equal(Vector3.one, Find<RectTransform>("Play").localScale);
        Assert.Equal(-440f, Find<RectTransform>("LikeRate").anchoredPosition3D.x);
        Assert.Equal(440f, Find<RectTransform>("Setting").anchoredPosition3D.x);
        Assert.Equal(0f, Find<RectTransform>("Flag").localRotation.x, 3);

        GameObject main = GameObject.Find("MainObject");
        UIMainManager ui = UIMainManager.Instance;
        var texts = new System.Collections.Generic.HashSet<string>();
        // Each reactivation of MainObject picks the flag text anew. 40 rounds are expected to see
        // both texts.
        for (int i = 0; i < 40; i++)
        {
            main.SetActive(false);
            main.SetActive(true);
            bool like = Find<Text>("FlagText1").text == "LIKE OUR PAGE";
            texts.Add(Find<Text>("FlagText1").text);
            // The flag text decides the sprite and both URLs. With LIKE OUR PAGE the LikeRate
            // button opens faceBookURL and the Setting one opens rateURL; with the other text the
            // two are swapped.
            Assert.Equal(like ? "ddabongSprite" : "rateSprite", Find<Image>("LikeRateImage").sprite.name);
            Click("LikeRateButton");
            Assert.Equal(like ? ui.faceBookURL : ui.rateURL, Application.openedURL);
            Click("SettingLikeRateButton");
            Assert.Equal(like ? ui.rateURL : ui.faceBookURL, Application.openedURL);
        }
        Assert.Equal(new[] { "LIKE OUR PAGE", "RATE US PLZ" }, texts.OrderBy(t => t));
    }

    [Fact]
    public void FocusedHeroCardFlipsAndOpensItsInfo()
    {
        MainMenu();
        // Unlocking character 1 makes the second card owned. The third card is set to JOKER by
        // hand, and only that one is unowned.
        PlayerPrefs.SetInt("UnLockCharacter1", 1);
        CardCenterChecker checker = Object.FindObjectOfType<CardCenterChecker>(true);
        checker.transform.parent.gameObject.SetActive(true);
        CustomizeCard[] cards = Enumerable.Range(0, 3).Select(i => Find<CustomizeCard>("HeroCard" + i)).ToArray();
        cards[2].SetCharacter(CHARACTERTYPE.JOKER);
        Assert.Equal(new[] { 500, 1000, 1500 }, cards.Select(c => (int)c.myPrice));
        Assert.Equal(new[] { 0.99f, 0.99f, 1.99f }, cards.Select(c => c.myInappPrice));
        Assert.Equal(new[] { "magicIcon", "meleeIcon", "allIcon" }, cards.Select(c => c.emblemImage.sprite.name));
        Assert.Equal(new[] { true, true, false }, cards.Select(c => c.isHave));
        Assert.Equal("Berserker", cards[1].textImage.text);

        // The centred card is focused.
        CustomizeCard card = cards[1];
        // After 0.7 s the centred card is focused: scaled to 1.5, turned face up with its
        // berserker sprite, emblem and text shown, and its button enabled while the left card's is
        // off.
        Run(0.7f);
        Assert.False(cards[0].GetComponent<Button>().enabled);
        Assert.Equal(1.5f, card.transform.localScale.x, 3);
        Assert.Equal(0f, card.transform.localRotation.y, 3);
        Assert.Equal("berserkerCard", card.myImage.sprite.name);
        Assert.True(card.emblemImage.gameObject.activeSelf && card.textImage.gameObject.activeSelf);
        Assert.True(card.GetComponent<Button>().enabled);

        // The click opens CardInfoPopup with Berserker's three rows in TripleInfo and no
        // DoubleInfo.
        card.GetComponent<Button>().onClick.Invoke();
        CardInfoPopup popup = Object.FindObjectOfType<CardInfoPopup>();
        Assert.Equal("Berserker", popup.transform.FindChild("Name").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("DoubleInfo"));
        InfoObject[] rows = GameObject.Find("TripleInfo").GetComponentsInChildren<InfoObject>();
        Assert.Equal(new[] { "CriticalBall", "Blood Strike", "Blood Recovery" }, rows.Select(r => r.transform.FindChild("Name").GetComponent<Text>().text));
        Assert.Equal("Recovers some HP", rows[2].transform.FindChild("Content").GetComponent<Text>().text);
        Assert.Equal("berserker_2Icon", rows[2].GetComponentInChildren<Image>().sprite.name);
        // The rows checked after SetCharacterInfo are the TripleInfo rows found before the call,
        // so the first one must still read CriticalBall.
        popup.gameObject.AddComponent<InfoObjectGrid>().SetCharacterInfo(CHARACTERTYPE.MAGE);
        Assert.Equal("CriticalBall", rows[0].transform.FindChild("Name").GetComponent<Text>().text);

        // Moved so the next card is nearest, the focus follows.
        checker.transform.localPosition = new Vector3(-390, 0);
        // The card that loses focus goes back to scale 1 and its back sprite, hides the emblem and
        // disables its button.
        Run(0.7f);
        Assert.Equal(1.5f, cards[2].transform.localScale.x, 3);
        Assert.Equal(1f, card.transform.localScale.x, 3);
        Assert.False(card.emblemImage.gameObject.activeSelf);
        Assert.Equal("cardBack", card.bgImage.sprite.name);
        Assert.False(card.GetComponent<Button>().enabled);
    }

    [Fact]
    public void HeroCardIsBuyableOnlyWhenEveryLowerTypeFromOneIsUnlocked()
    {
        MainMenu();
        CustomizeCard card = Object.FindObjectOfType<CustomizeCard>(true);
        // MAGE is owned with no unlocks set. BERSERKER is unowned but buyable, and an unowned card
        // is tinted 40, 40, 40.
        card.SetCharacter(CHARACTERTYPE.MAGE);
        Assert.True(card.isHave);
        card.SetCharacter(CHARACTERTYPE.BERSERKER);
        Assert.False(card.isHave);
        Assert.True(card.isCanBuy);
        Assert.Equal(myColor.GetColor(40, 40, 40), card.myImage.color);

        // SetCharacter is called again after each PlayerPrefs change. For HEALER, keys 2 and 3
        // alone do not allow buying; 1, 2 and 3 do, and clearing 2 stops it again.
        PlayerPrefs.SetInt("UnLockCharacter2", 1);
        PlayerPrefs.SetInt("UnLockCharacter3", 1);
        card.SetCharacter(CHARACTERTYPE.HEALER);
        Assert.False(card.isCanBuy);
        PlayerPrefs.SetInt("UnLockCharacter1", 1);
        card.SetCharacter(CHARACTERTYPE.HEALER);
        Assert.True(card.isCanBuy);
        PlayerPrefs.SetInt("UnLockCharacter2", 0);
        card.SetCharacter(CHARACTERTYPE.HEALER);
        Assert.False(card.isCanBuy);
        // UnLockCharacter4 is the key that makes the HEALER card owned. An owned card is drawn in
        // plain white.
        PlayerPrefs.SetInt("UnLockCharacter4", 1);
        card.SetCharacter(CHARACTERTYPE.HEALER);
        Assert.True(card.isHave);
        Assert.Equal(Color.white, card.myImage.color);
    }

    [Fact]
    public void SkinCarouselCentresRefocusesBuysAndSelects()
    {
        MainMenu();
        // Skin B is bought and selected first, so the panel opened by Play has to centre B's card
        // with Select shown and Buy hidden.
        PlayerInfo.Instance.BuySkin(SKINTYPE.B);
        PlayerInfo.Instance.SelectSkin(SKINTYPE.B);
        Click("Play");
        SkinCardCenterChecker strip = Object.FindObjectOfType<SkinCardCenterChecker>();
        // Cards run NORMAL, A, B, C, and the Locked marker is present for an unbought skin.
        Assert.Equal(new[] { SKINTYPE.NORMAL, SKINTYPE.A, SKINTYPE.B, SKINTYPE.C }, strip.cardList.Select(c => c.myType));
        Assert.NotNull(GameObject.Find("Locked"));
        Run(3f);
        Transform center = GameObject.Find("SkinPanel").transform.FindChild("Center");
        Assert.Equal(Vector3.one, strip.transform.localScale);
        Assert.Equal(new Vector2(300, 1500), strip.GetComponent<GridLayoutGroup>().cellSize);
        // After 3 s B's card, index 2, sits at the Center child's x, scaled to 1.5.
        Assert.Equal(center.position.x, strip.cardList[2].transform.position.x, 0);
        Assert.Equal(1.5f, strip.cardList[2].transform.localScale.x, 2);
        Assert.NotNull(GameObject.Find("Select"));
        Assert.Null(GameObject.Find("Buy"));

        // HeroCardsButton swaps to the hero cards within 1.5 s and frees touch.
        Click("HeroCardsButton");
        Run(1.5f);
        Assert.Null(GameObject.Find("SkinPanel"));
        Assert.NotNull(GameObject.Find("HeroCards"));
        Assert.Null(GameObject.Find("TouchBlock"));

        Click("Play");
        Run(3f);
        // While TouchCheck is held, the strip is moved so card 3 sits on the centre. C is focused
        // while still held, so Buy shows. After the release C grows to 1.5 and B goes back to 1.
        TouchCheck touch = Object.FindObjectOfType<TouchCheck>();
        touch.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        strip.transform.position += center.position - strip.cardList[3].transform.position;
        Run(0.1f);
        Assert.NotNull(GameObject.Find("Buy"));
        Assert.Null(GameObject.Find("Select"));
        touch.OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
        Run(1f);
        Assert.Equal(1.5f, strip.cardList[3].transform.localScale.x, 2);
        Assert.Equal(1f, strip.cardList[2].transform.localScale.x, 2);

        // Buying C unlocks it and hides Buy. Select then stores C and starts the wipe with touch
        // blocked. The game scene becomes active between 1.1 and 1.3 s later.
        Click("Buy");
        Assert.True(PlayerInfo.Instance.CheckUnLockSkin(SKINTYPE.C));
        Assert.Null(GameObject.Find("Buy"));
        Click("Select");
        Assert.Equal(SKINTYPE.C, PlayerInfo.Instance.SelectedSkin);
        // The wipe covers the screen before the game scene loads.
        Assert.NotNull(GameObject.Find("MainSceneChange"));
        Assert.NotNull(GameObject.Find("TouchBlock"));
        Run(1.1f);
        Assert.Equal(Scenes.MainMenu, SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal(Scenes.Game, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SkinCarouselKeepsTouchBlockedUntilACardRightOfTheCentreArrives()
    {
        MainMenu();
        Click("Play");
        // With the centre moved to the origin, the first card is still right of it after 1.5 s and
        // touch stays blocked. By 3 s the card is at x 0 and TouchBlock is gone.
        GameObject.Find("SkinPanel").transform.FindChild("Center").position = Vector3.zero;
        Transform card = Object.FindObjectOfType<SkinCardCenterChecker>().cardList[0].transform;
        Run(1.5f);
        Assert.True(card.position.x > 0.02f);
        Assert.NotNull(GameObject.Find("TouchBlock"));
        Run(1.5f);
        Assert.Null(GameObject.Find("TouchBlock"));
        Assert.Equal(0f, card.position.x, 1);
    }

    [Fact]
    public void Anima2DAssetsKeepTheirDataThroughInstantiate()
    {
        var sprite = new Sprite();
        var mesh = new Mesh();
        Material[] materials = { new Material() };
        // The private serialized fields are filled first, then the asset is cloned. The clone must
        // hand back the same sprite, mesh and material objects, and sharedMaterials must return
        // the same array on repeated reads.
        SpriteMesh asset = Object.Instantiate(With(new SpriteMesh(), ("m_Sprite", sprite), ("m_SharedMesh", mesh), ("m_SharedMaterials", materials)));
        Assert.Same(sprite, asset.sprite);
        Assert.Same(mesh, asset.sharedMesh);
        Assert.Equal(materials, asset.sharedMaterials);
        Assert.Same(asset.sharedMaterials, asset.sharedMaterials);

        var entry = new Pose.PoseEntry { path = "root/arm", localPosition = Vector3.up, localRotation = Quaternion.Euler(0, 0, 30), localScale = Vector3.one };
        // The entry's path, position and scale survive cloning. Rotation is not compared.
        Pose pose = Object.Instantiate(With(new Pose(), ("m_PoseEntries", new System.Collections.Generic.List<Pose.PoseEntry> { entry })));
        var entries = (System.Collections.Generic.List<Pose.PoseEntry>)Field(pose, "m_PoseEntries");
        Assert.Equal(("root/arm", Vector3.up, Vector3.one), (entries[0].path, entries[0].localPosition, entries[0].localScale));

        GameObject rig = Scenes.New("rig", null, typeof(PoseManager));
        With(rig.GetComponent<PoseManager>(), ("m_Poses", new System.Collections.Generic.List<Pose> { pose }));
        // Cloning the GameObject keeps a reference to the same Pose asset rather than a copy.
        PoseManager copy = Object.Instantiate(rig).GetComponent<PoseManager>();
        Assert.Same(pose, ((System.Collections.Generic.List<Pose>)Field(copy, "m_Poses")).Single());
    }

    /// <summary>
    /// Looks up each field on the static type T, not the runtime type, and returns the target so
    /// the call can sit inside Instantiate. A misspelt name makes GetField return null, so SetValue
    /// throws NullReferenceException.
    /// </summary>
    static T With<T>(T target, params (string name, object value)[] fields)
    {
        foreach (var (name, value) in fields)
            typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    /// <summary>
    /// Looks the field up on the runtime type of the target; the caller casts the result.
    /// </summary>
    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
