// Builds the game's four scenes and Main's prefabs in code, as the Unity editor's scene and prefab files would:
// objects, components, serialized fields (Unity defaults: "" strings, empty arrays/lists) and Button wiring.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Includes non-public members so private serialized fields can be read and set; the loops
    /// below add DeclaredOnly and walk base types one at a time.
    /// </summary>
    const BindingFlags BF = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// The game scripts' assembly; Fill stops walking base types once they leave it, so engine base
    /// classes are never touched.
    /// </summary>
    static readonly Assembly GameAsm = typeof(LevelManager).Assembly;

    /// <summary>
    /// One entry per placeable object: type indexes buildingObjects and names the tower button, cat
    /// picks the selection panel (1 buildings, 2 decoration, otherwise plantation), size is the
    /// square footprint edge, and unlock is the level whose popup lists it. Cottage (0, 1, 2, ...)
    /// becomes a 2x2 building costing 200 coins that sells for 100.
    /// </summary>
    public static readonly (int type, int cat, int size, string name, int coins, int time, int gen, int xp, int xpRep, int happy, int unlock)[] Specs =
    {
        (0, 1, 2, "Cottage", 200, 10, 20, 10, 5, 5, 1),
        (1, 1, 2, "Villa", 400, 20, 40, 20, 10, 10, 2),
        (2, 1, 1, "Well", 100, 0, 0, 5, 0, 2, 1),
        (3, 1, 2, "Bakery", 300, 15, 0, 15, 0, 5, 1),
        (7, 1, 2, "Smithy", 500, 30, 0, 25, 0, 8, 3),
        (29, 1, 1, "Farm Plane", 50, 0, 0, 5, 0, 0, 1),
        (30, 1, 2, "Market", 150, 0, 0, 10, 0, 4, 2),
        (31, 2, 1, "Fountain", 80, 0, 0, 5, 0, 6, 1),
        (32, 3, 1, "Flower Bed", 60, 0, 0, 4, 0, 3, 1),
    };

    /// <summary>
    /// Each crop's index i becomes its cropId and its button passes seed tag i + 1, so Wheat is
    /// cropId 0 and tag 1.
    /// </summary>
    public static readonly (string name, int unlock, int cost, int speedUp, int spend, int earn, int xp)[] Crops =
    {
        ("Wheat", 1, 10, 1, 30, 25, 5),
        ("Corn", 3, 20, 2, 60, 50, 10),
    };

    /// <summary>
    /// Binds each scene name to the method that builds that scene's objects.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Splash", Splash);
        Host.RegisterScene("LogoScreen", LogoScreen);
        Host.RegisterScene("LoadingScene", LoadingScene);
        Host.RegisterScene("Main", MainScene);
    }

    // ---------- helpers ----------

    public static void Set(object o, string field, object v)
    {
        // Walks from the runtime type up through its bases, so private fields declared on a base
        // class are found too; if no class in the chain declares the name it throws, so a
        // misspelled field name fails at build time.
        for (var t = o.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BF | BindingFlags.DeclaredOnly);
            if (f == null) continue;
            // Only IConvertible values of another type are converted, e.g. a boxed int given for a
            // float field becomes a float; a Vector2 or GameObject must already match, and null is
            // stored as is.
            if (v != null && !f.FieldType.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, f.FieldType);
            f.SetValue(o, v);
            return;
        }
        throw new MissingFieldException(o.GetType().Name, field);
    }

    /// <summary>
    /// Takes alternating field-name and value arguments; an odd count makes the last name read past
    /// the end of the array and throw.
    /// </summary>
    static void S(object o, params object[] kv)
    {
        for (int i = 0; i < kv.Length; i += 2) Set(o, (string)kv[i], kv[i + 1]);
    }

    /// <summary>
    /// Gives null serialized fields the defaults the engine would: only public or [SerializeField]
    /// fields that aren't [NonSerialized] are touched, strings become "", arrays empty,
    /// List&lt;T&gt; new, and serializable game classes a new instance filled the same way.
    /// Value-type fields are never null, so they keep their defaults, and fields already set by an
    /// initializer are left alone.
    /// </summary>
    public static void Fill(object o)
    {
        for (var t = o.GetType(); t != null && t.Assembly == GameAsm; t = t.BaseType)
            foreach (var f in t.GetFields(BF | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.GetValue(o) != null) continue;
                var ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(o, "");
                else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                else if (ft.IsClass && ft.Assembly == GameAsm && (ft.Attributes & TypeAttributes.Serializable) != 0 && !typeof(UnityEngine.Object).IsAssignableFrom(ft))
                {
                    // The nested instance is filled before it is stored, so its own strings and
                    // lists are also non-null.
                    var v = Activator.CreateInstance(ft);
                    Fill(v);
                    f.SetValue(o, v);
                }
            }
    }

    /// <summary>
    /// Fill runs right after AddComponent, so every builder below starts from the defaults and
    /// overwrites only the fields it needs.
    /// </summary>
    static T C<T>(GameObject g) where T : Component
    {
        var c = g.AddComponent<T>();
        Fill(c);
        return c;
    }

    /// <summary>
    /// Parents first and then zeroes localPosition, so a new child sits at its parent's origin; a
    /// null parent leaves it at the scene root.
    /// </summary>
    static GameObject G(string n, GameObject p = null, bool act = true)
    {
        var g = new GameObject(n);
        if (p != null) g.transform.SetParent(p.transform);
        g.transform.localPosition = Vector3.zero;
        if (!act) g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Returns the same object so it can wrap G or Sp inline; z is always set to 0.
    /// </summary>
    static GameObject At(GameObject g, float x, float y)
    {
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Resources.Load returns null when no sprite exists at the path, so a missing asset just
    /// leaves the renderer or image blank.
    /// </summary>
    static Sprite Spr(string path) { return Resources.Load<Sprite>(path); }

    /// <summary>
    /// A null sprite path skips loading and leaves the renderer with no sprite.
    /// </summary>
    static GameObject Sp(string n, GameObject p, string sprite, bool act = true)
    {
        var g = G(n, p, act);
        C<SpriteRenderer>(g).sprite = sprite == null ? null : Spr(sprite);
        return g;
    }

    static Text Tx(GameObject p, string n, string s = "")
    {
        var t = C<Text>(G(n, p));
        t.text = s;
        return t;
    }

    static Image Im(GameObject p, string n, string sprite = null)
    {
        var i = C<Image>(G(n, p));
        if (sprite != null) i.sprite = Spr(sprite);
        return i;
    }

    /// <summary>
    /// The Image goes on before the Button so the button has a graphic; passing a null action adds
    /// no listener, for callers that attach their own once the button exists.
    /// </summary>
    static Button Bt(GameObject p, string n, UnityAction a, bool interactable = true)
    {
        var g = G(n, p);
        C<Image>(g);
        var b = C<Button>(g);
        b.interactable = interactable;
        if (a != null) b.onClick.AddListener(a);
        return b;
    }

    static InputField In(GameObject p, string n)
    {
        var g = G(n, p);
        C<Image>(g);
        return C<InputField>(g);
    }

    /// <summary>
    /// Adds a RectTransform only when the object doesn't already have one.
    /// </summary>
    static void RT(GameObject g)
    {
        if (g.GetComponent<RectTransform>() == null) g.AddComponent<RectTransform>();
    }

    /// <summary>
    /// Checks the object itself first, then each parent up to the root, returning the nearest match
    /// or null.
    /// </summary>
    static T Up<T>(GameObject g) where T : Component
    {
        for (var t = g.transform; t != null; t = t.parent)
        {
            var c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    /// <summary>
    /// The UIInfo is found once here, while building, from the enclosing UIBuilding object, and the
    /// closure hands that same UIInfo to the action on every click; with no UIInfo above p the
    /// action receives null.
    /// </summary>
    static Button Bp(GameObject p, string n, Action<UIInfo> a, bool interactable = true)
    {
        var b = Bt(p, n, null, interactable);
        var ui = Up<UIInfo>(p);
        b.onClick.AddListener(() => a(ui));
        return b;
    }

    // ---------- Splash, LogoScreen, LoadingScene ----------

    public static void Splash()
    {
        var s = C<SplashScript>(G("Splash"));
        var canvas = G("Canvas");
        C<Canvas>(canvas);
        // This field takes the background's GameObject, not its Image component.
        s._imgBG = Im(canvas, "Background", "Splash/Background").gameObject;
        s.AsyncImage = Im(canvas, "AsyncImage");
        s.AsyncProgress = Tx(canvas, "AsyncProgress");
        C<AdsController>(G("AdsController"));
    }

    public static void LogoScreen()
    {
        // The logo has no parent, and its Animator is created switched off; LogoManager gets a
        // reference to it.
        var logo = Sp("Logo", null, "Logo/Logo");
        var anim = C<Animator>(logo);
        anim.enabled = false;
        C<LogoManager>(G("LogoManager")).logoAnim = anim;
        var canvas = G("Canvas");
        C<Canvas>(canvas);
        var fade = G("Fade", canvas);
        C<Image>(fade);
        C<Fade>(fade);
    }

    public static void LoadingScene()
    {
        var canvas = G("Canvas");
        C<Canvas>(canvas);
        var ls = C<LoadingScreen>(G("LoadingScreen"));
        var bar = Im(canvas, "Bar", "Loading/Bar");
        // The bar sits 8 units left of the canvas origin.
        At(bar.gameObject, -8f, 0f);
        var hint = Tx(canvas, "Hint");
        hint.enabled = false;
        ls.bar = bar;
        ls.barGO = bar.gameObject;
        ls.speed = 4;
        ls.hintText = hint;
        // The hint Text above was created disabled; these four strings are LoadingScreen's hint
        // source.
        ls.hints = new[]
        {
            "Tip: build a farm plane and plant seeds to earn coins.",
            "Tip: houses make coins; tap them when the coin shows.",
            "Tip: decorations and plantations make your people happy.",
            "Tip: cut wild trees with chainsaws to free land.",
        };
    }

    // ---------- Main ----------

    public static void MainScene()
    {
        // All the managers share one GameObject, so any of them can find the others with
        // GetComponent on it.
        var managers = G("Managers");
        C<TimeController>(managers);
        var lm = C<LevelManager>(managers);
        var dc = C<DataControl>(managers);
        var om = C<ObjectivesManager>(managers);
        var st = C<Storage>(managers);
        C<TreeManager>(managers);
        C<RewardAnimation>(managers);
        C<PopupManager>(managers);
        var pm = C<PurchaseManager>(managers);
        var cc = C<CameraController>(managers);

        // The camera root sits at (20, -1), the same point as the Ambient root, and the camera is
        // pulled back to z = -10 so sprites at z = 0 are in front of it.
        var camRoot = At(G("CameraRoot"), 20f, -1f);
        var camGo = G("Main Camera", camRoot);
        camGo.tag = "MainCamera";
        camGo.transform.localPosition = new Vector3(0, 0, -10);
        var cam = C<Camera>(camGo);
        cam.orthographic = true;
        // An orthographic size of 5 shows 10 world units vertically, inside the 3 to 8 zoom range
        // set below.
        cam.orthographicSize = 5f;
        // These are set through reflection because the fields may be private; the pan limits are
        // -5 to 45 on x and -16 to 12 on z.
        S(cc, "goCamera", camGo, "goCameraRoot", camRoot, "camMin_x", -5f, "camMax_x", 45f, "camMin_z", -16f, "camMax_z", 12f,
            "zoomMin", 3f, "zoomMax", 8f, "camPanningUse", true);

        C<EventSystem>(G("EventSystem"));

        var scGo = G("SoundController");
        var sc = C<SoundController>(scGo);
        // Four AudioSources share one object and are told apart only by the field each is stored
        // in.
        sc.bgMusic = C<AudioSource>(scGo);
        sc.tapSound = C<AudioSource>(scGo);
        sc.finishSound = C<AudioSource>(scGo);
        sc.coinsCollect = C<AudioSource>(scGo);
        sc.musicOnLocation = "UI/MusicOn";
        sc.musicOffLocation = "UI/MusicOff";

        var hover = G("Hover");
        C<SpriteRenderer>(hover).enabled = false;
        C<Hover>(hover);

        // Program counts the children of BuildingsRoot and TreesRoot to report placed buildings
        // and wild trees; TreesRoot sits at (45, -2.1).
        lm.Ground = G("Ground");
        lm.BuildingsRoot = G("BuildingsRoot");
        lm.TreesRoot = At(G("TreesRoot"), 45f, -2.1f);

        Ambient();

        // ----- UI -----
        var canvas = G("Canvas");
        C<Canvas>(canvas);

        var top = G("TopBar", canvas);
        // The Tx arguments are evaluated left to right, so the six texts are created under TopBar
        // in this order.
        S(lm, "profileNameText", Tx(top, "ProfileName"), "levelNoText", Tx(top, "LevelNo"), "expText", Tx(top, "Exp"),
            "currencyText", Tx(top, "Coins"), "gemText", Tx(top, "Gems"), "happinessText", Tx(top, "Happiness"));
        lm.xpBar = Im(top, "XpBar", "UI/XpBar");
        lm.overallHappinessTopBarImage = Im(top, "HappinessSmiley");
        lm.topBarSatisfactionImg = Im(top, "Satisfaction");
        dc.SaveText = Tx(top, "SaveText");
        dc.LoadText = Tx(top, "LoadText");
        sc.musicBtn = Bt(top, "MusicBtn", sc.SoundClicked).gameObject;

        // Popups reached from buttons first, so the buttons can refer to them.
        var gems = G("GemsPurchasePopup", canvas, false);
        Tx(gems, "Title", "Get more gems");
        // The lambda captures gems, so this button and the shop button further down act on the
        // same popup.
        Bt(gems, "Close", () => pm.DisablePopup(gems));
        lm.GemsPurchasePopup = gems;

        var prof = G("ProfilePanel", canvas, false);
        var pmg = C<ProfileManager>(prof);
        var cr = C<CharacterCreator>(prof);
        var happy = G("HappinessPopup", canvas, false);
        var hm = C<HappinessManager>(happy);
        S(hm, "overAllHappinessText", Tx(happy, "OverallHappiness"), "productionText", Tx(happy, "Production"),
            "buildingHappinessText", Tx(happy, "BuildingHappiness"), "decorHappinessText", Tx(happy, "DecorHappiness"),
            "plantationHappinessText", Tx(happy, "PlantationHappiness"), "overAllHappinessImage", Im(happy, "OverallSmiley"),
            "buildingHappinessImage", Im(happy, "BuildingSmiley"), "decorHappinessImage", Im(happy, "DecorSmiley"),
            "plantationHappinessImage", Im(happy, "PlantationSmiley"));
        Bt(happy, "Close", pmg.DisableHappinessPopup);
        Set(pmg, "HappinessPopupGO", happy);
        // The button gets two listeners, which run in the order added: the happiness popup opens,
        // then CheckSatisfactionLevel runs.
        Bt(top, "HappinessBtn", pmg.EnableHappinessPopup).onClick.AddListener(lm.CheckSatisfactionLevel);

        cr.nameField = In(prof, "NameField");
        cr.nameField.interactable = false;
        // The listener ignores the new text and just calls OnChange1 on every edit.
        cr.nameField.onValueChanged.AddListener(_ => cr.OnChange1());
        cr.changeBtnInputField = In(prof, "ChangeInput");
        cr.changeGO = Bt(prof, "ChangeBtn", cr.OnChange).gameObject;
        cr.okGO = Bt(prof, "OkBtn", cr.OnOk).gameObject;
        // The OK button starts hidden while the Change button shows.
        cr.okGO.SetActive(false);
        cr.levelText = Tx(prof, "Level");
        cr.expText = Tx(prof, "Exp");
        cr.happinessText = Tx(prof, "Happiness");
        cr.productionText = Tx(prof, "Production");
        cr.happinessImg = Im(prof, "HappinessSmiley");
        Bt(prof, "HappinessBtn", pmg.EnableHappinessPopup);
        Bt(prof, "Close", cr.DisableProfilePanel);

        var cb = Bt(canvas, "ConstructionButton", null);
        Im(cb.gameObject, "TutorialArrow", "UI/Arrow");
        // The listener is added after Bt returns because it needs cb, passing the button's own
        // object to SelectBuilding.
        cb.onClick.AddListener(() => lm.SelectBuilding(cb.gameObject));
        lm.constructionButton = cb.gameObject;

        var rb = G("RightBottomButtons", canvas);
        Bt(rb, "StorageButton", lm.StorageClicked);
        Bt(rb, "ProfileButton", pmg.EnableProfilePanel);
        Bt(rb, "GemShopButton", () => pm.EnablePopup(gems));
        lm.rightBottomButtons = rb;

        var ob = Bt(canvas, "ObjectiveButton", lm.EnableObjectivesPanel);
        C<ObjectiveBookSpriteSwitching>(ob.gameObject).sprites = new[] { Spr("UI/Book0"), Spr("UI/Book1") };
        lm.objectiveButton = ob.gameObject;

        var sel = G("SelectionPanel", canvas, false);
        var cats = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            // Each lambda needs its own copy of the index; capturing i would give every button the
            // value 3 left after the loop. The first button starts non-interactable and the other
            // two interactable.
            int k = i;
            cats[i] = Bt(sel, "CategoryBtn" + i, () => lm.CategoryClick(k), i != 0);
        }
        var bPanel = G("BuildingsPanel", sel);
        // Only the buildings panel starts active; the decoration and plantation panels are created
        // hidden.
        var dPanel = G("DecorationPanel", sel, false);
        var pPanel = G("PlantationPanel", sel, false);
        Bt(sel, "Close", lm.CloseBuildingPopup);
        lm.CategoryButtons = cats;
        S(lm, "selectionPanel", sel, "buildingsPanel", bPanel, "decorationPanel", dPanel, "plantationPanel", pPanel);

        var place = G("PlacingObjectPanel", canvas, false);
        Bt(place, "PlaceBtn", lm.PlaceBuildingOnGrid);
        lm.CancelPlacementButton = Bt(place, "CancelBtn", lm.CancelPlacement);
        var tap = Tx(place, "TapToPlaceText", "Tap to place");
        // The tween is set to scale 1 to 1.1 and back every half second but starts disabled;
        // ScalePingPong sits on the same text.
        var tw = C<TweenScale>(tap.gameObject);
        tw.from = Vector3.one;
        tw.to = new Vector3(1.1f, 1.1f, 1f);
        tw.duration = 0.5f;
        tw.style = UITweener.Style.PingPong;
        tw.enabled = false;
        C<ScalePingPong>(tap.gameObject);
        lm.placingObjectPanel = place;
        lm.TapToPlaceText = tap;

        var del = G("DeleteObjectPanel", canvas, false);
        Bt(del, "RotateBtn", () => lm.RotateBuildingObject(false));
        Bt(del, "StoreBtn", () => lm.DeleteBuildingObject(false));
        // Done passes its own panel to PlaceBuildingFromDeletePanel; the farming panel's Close
        // below uses the same method.
        Bt(del, "DoneBtn", () => lm.PlaceBuildingFromDeletePanel(del));
        Bt(del, "InfoBtn", lm.OpenBuildingInfoPanel);
        lm.deleteObjectPanel = del;

        var info = G("BuildingInfoPanel", canvas, false);
        Tx(info, "Text", "Long-press a building to move it; rotate or store it from this panel.");
        Bt(info, "Close", lm.CloseBuildingInfoPanel);
        lm.buildingInfoPanel = info;

        var farm = G("FarmingPanel", canvas, false);
        // One sprite array is shared by the crop buttons' cropImg and LevelManager's
        // CropPopupSprites, in Crops order.
        var cropSprites = new Sprite[Crops.Length];
        for (int i = 0; i < Crops.Length; i++)
        {
            var c = Crops[i];
            // Seed tags are one-based while cropId stays zero-based: the Wheat button is named
            // "Crop1_Wheat", calls SeedTag(1) and has cropId 0.
            int k = i + 1;
            cropSprites[i] = Spr("CropPopup/" + c.name);
            var b = Bt(farm, "Crop" + k + "_" + c.name, () => lm.SeedTag(k));
            var g = b.gameObject;
            var cs = C<CropScript>(g);
            cs.cg = C<CanvasGroup>(g);
            cs.CostGO = G("CostGO", g);
            cs.costText = Tx(cs.CostGO, "Cost");
            cs.spendText = Tx(g, "Spend");
            cs.earnText = Tx(g, "Earn");
            cs.unlockLevelText = Tx(g, "UnlockLevel");
            cs.Name = c.name;
            // The cost, speed-up, spend, earn and XP values come from the crop's tuple; Corn gets
            // cost 20 and unlocks at level 3.
            S(cs, "cropId", i, "cost", c.cost, "speedUpCost", c.speedUp, "spend", c.spend, "earnCoins", c.earn, "earnsXp", c.xp,
                "cropImg", cropSprites[i], "unlockAtLevel", c.unlock);
        }
        Bt(farm, "Close", () => lm.PlaceBuildingFromDeletePanel(farm));
        lm.farmingPanel = farm;

        var stp = G("StoragePanel", canvas, false);
        var scats = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            int k = i;
            // Same per-iteration copy as the category buttons; here too the first button starts
            // non-interactable.
            scats[i] = Bt(stp, "StorageCatBtn" + i, () => lm.StorageCategoryClick(k), i != 0);
        }
        var bsp = G("BuildingsStoragePanel", stp);
        var dsp = G("DecorationStoragePanel", stp, false);
        var psp = G("PlantationStoragePanel", stp, false);
        st.BuildingStorageParent = G("BuildingStorageParent", bsp);
        st.DecorStorageParent = G("DecorStorageParent", dsp);
        st.PlantStorageParent = G("PlantStorageParent", psp);
        Bt(stp, "Close", lm.StorageClosed);
        var conf = G("ConfirmationPopup", stp, false);
        st.description = Tx(conf, "Description");
        st.spinnerQtyText = Tx(conf, "SpinnerQty", "0");
        st.spinnerCoinText = Tx(conf, "SpinnerCoin", "0");
        // The sell button starts non-interactable and both spinner texts start at "0".
        st.ConfirmSellButton = Bt(conf, "ConfirmSellButton", st.Confirm, false);
        Bt(conf, "PlusBtn", () => st.AddCount(true));
        Bt(conf, "MinusBtn", () => st.AddCount(false));
        Bt(conf, "Close", st.CloseConfirmationPopup);
        st.ConfirmationPopup = conf;
        lm.StorageCategoryButtons = scats;
        S(lm, "storagePanel", stp, "buildingsStoragePanel", bsp, "decorationStoragePanel", dsp, "plantationStoragePanel", psp);

        var objp = G("ObjectivesPanel", canvas, false);
        C<ObjectivesEnable>(objp);
        om.objectiveCountText = Tx(objp, "ObjectiveCount");
        om.ObjectiveText = Tx(objp, "Objective");
        om.targetText = Tx(objp, "Target");
        om.xpRewardText = Tx(objp, "XpReward");
        om.coinRewardText = Tx(objp, "CoinReward");
        Bt(objp, "Close", () => om.ClosePanel(objp));
        lm.ObjectivesPanel = objp;
        om.ObjectivePanel = objp;
        var soon = G("ComingSoonPanel", canvas, false);
        Tx(soon, "Text", "More objectives coming soon!");
        Bt(soon, "Close", () => om.ClosePanel(soon));
        om.comingSoonPanel = soon;
        var done = G("ObjectiveCompletePopup", canvas, false);
        var body = G("Body", done);
        Tx(body, "Text", "Objective complete!");
        Bt(body, "Close", () => om.ClosePanel(done));
        om.objectiveCompletePopup = done;
        // For the Other goals the building type is 29, the Farm Plane, and the seed number follows
        // cropId order: 0 for Wheat, 1 for Corn.
        om.goals = new[]
        {
            Goal(ObjectivesManager.ObjectivesInEachGoal.ObjectType.Building, 0, 0, "Build a Cottage", 1, 20, 100),
            Goal(ObjectivesManager.ObjectivesInEachGoal.ObjectType.Other, 29, 0, "Harvest Wheat", 1, 15, 50),
            Goal(ObjectivesManager.ObjectivesInEachGoal.ObjectType.Building, 3, 0, "Build a Bakery", 1, 30, 150),
            Goal(ObjectivesManager.ObjectivesInEachGoal.ObjectType.Other, 29, 1, "Harvest Corn", 1, 40, 200),
        };
        // Four goals, so TotalObjectiveCount is 4.
        om.TotalObjectiveCount = om.goals.Length;

        var lup = G("LevelUpPopup", canvas, false);
        var lum = C<LevelUpManager>(lup);
        C<ItemsUnlockedInfo>(lup).name = "Level up";
        S(lum, "levelNoText", Tx(lup, "LevelNo"), "gemRewardText", Tx(lup, "GemReward"), "coinRewardText", Tx(lup, "CoinReward"));
        // Each slot holds an Icon, a Text and a hidden Marker, but only the Icon object goes into
        // ItemsUnlocked.
        lum.ItemsUnlocked = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var slot = G("Slot" + i, lup, false);
            var icon = Im(slot, "Icon").gameObject;
            RT(icon);
            Tx(slot, "Text");
            G("Marker", slot, false);
            lum.ItemsUnlocked[i] = icon;
        }
        Bt(lup, "OK", lum.OkClicked);
        var icons = G("UnlockIcons", canvas, false);
        var unlockables = new List<GameObject>();
        var unlockAt = new List<(int unlock, GameObject g)>();
        // Every building spec gets an icon in both lists, while crop icons go only into unlockAt,
        // so crops never fill the rotating slots.
        foreach (var s in Specs)
        {
            var g = Im(icons, "Unlock" + s.type, "Icons/" + s.name).gameObject;
            RT(g);
            var iu = C<ItemsUnlockedInfo>(g);
            iu.id = s.type;
            iu.name = s.name;
            unlockables.Add(g);
            unlockAt.Add((s.unlock, g));
        }
        foreach (var c in Crops)
        {
            var g = Im(icons, "Unlock" + c.name, "CropPopup/" + c.name).gameObject;
            RT(g);
            C<ItemsUnlockedInfo>(g).name = c.name;
            unlockAt.Add((c.unlock, g));
        }
        // Twenty-five entries cover levels 0 to 24, matching MaxLevel set to 24 further down.
        lum.levels = new LevelUpManager.UnlockAccToLevels[25];
        for (int n = 0; n < 25; n++)
        {
            // What opens at level n comes first; the other slots rotate through the buildings.
            var items = unlockAt.FindAll(x => x.unlock == n).ConvertAll(x => x.g);
            while (items.Count < 4) items.Add(unlockables[(n + items.Count) % unlockables.Count]);
            lum.levels[n] = new LevelUpManager.UnlockAccToLevels { itemsToUnlock = items.ToArray() };
        }
        S(lm, "LevelUpPopup", lup);

        var chp = G("ChainsawPurchasePopup", canvas, false);
        var chm = C<ChainsawManager>(chp);
        var pcs = C<PurchaseChainsawScript>(chp);
        // A foreach variable is fresh on each pass, so each Buy button passes its own count, from
        // 4 up to 40.
        foreach (var n in new[] { 4, 8, 15, 20, 27, 40 }) Bt(chp, "Buy" + n, () => chm.PurchaseChainsaw(n));
        var ok = G("PurchaseSuccessfulPopup", chp, false);
        Tx(ok, "Text", "Purchase successful!");
        Bt(ok, "OK", chm.okClicked);
        chm.PurchaseSuccesssfulPopup = ok;
        Bt(chp, "Close", pcs.DisablePopup);
        lm.chainsawPurchasePopup = chp;

        // ----- data and prefabs -----
        lm.seedsLocations = new string[Crops.Length];
        // Gives one folder per crop in Crops order, e.g. "Crops/Wheat/".
        for (int i = 0; i < Crops.Length; i++) lm.seedsLocations[i] = "Crops/" + Crops[i].name + "/";
        lm.CropPopupSprites = cropSprites;
        lm.SatisfactoryLevImg = new[] { Spr("UI/Satisfaction1"), Spr("UI/Satisfaction2"), Spr("UI/Satisfaction3") };
        lm.SmileyFaces = new[] { Spr("UI/SmileyAngry"), Spr("UI/SmileySad"), Spr("UI/SmileyOk"), Spr("UI/SmileyHappy") };
        // MaxLevel is set through reflection to 24, the last index of the levels array.
        S(lm, "MaxLevel", 24);

        var tile = Host.Prefab("Tile");
        C<SpriteRenderer>(tile).sprite = Spr("Tiles/Grass");
        C<PolygonCollider2D>(tile);
        C<TileScript>(tile);
        var castle = Host.Prefab("CastleTile");
        C<SpriteRenderer>(castle).sprite = Spr("Tiles/Castle");
        // Both arrays are stored through reflection: grass tile first, then castle, and the two
        // wild-tree prefabs.
        S(lm, "tilePrefabs", new[] { tile, castle }, "wildTrees", new[] { Tree("WildTree1"), Tree("WildTree2") });

        // Thirty-six slots indexed by building type; Specs uses types up to 32, and slots with no
        // spec stay null.
        lm.buildingObjects = new GameObject[36];
        foreach (var s in Specs)
        {
            var prefab = BuildingPrefab(s);
            lm.buildingObjects[s.type] = prefab;
            // Each spec also gets a tower button on the panel that matches its category.
            Tower(s.cat == 1 ? bPanel : s.cat == 2 ? dPanel : pPanel, lm, prefab, s);
        }

        // Entries 0 to 35 stand for types 0 to 35, and entries 36 and 37 stand again for types 0
        // and 1 at upgrade level 2.
        st.StorageBuildingsPrefabs = new GameObject[38];
        for (int k = 0; k < 38; k++)
        {
            int type = k < 36 ? k : k - 36;
            int si = Array.FindIndex(Specs, x => x.type == type);
            var s = si >= 0 ? Specs[si] : default;
            // At k = 3 (Bakery) the level is 1 and at k = 2 (Well) it is 0; at k = 5 no spec
            // matches, so the level is -1 and the entry becomes "Slot 5" with the "Icons/Empty"
            // sprite, price 0 and no tower prefab; at k = 36 the entry becomes "Cottage Lv 2" at
            // level 2.
            int level = k >= 36 ? 2 : si < 0 ? -1 : type == 0 || type == 1 || type == 3 || type == 7 ? 1 : 0;
            var g = Host.Prefab("StorageItem" + k.ToString("00"));
            C<Image>(g).sprite = Spr("Icons/" + (si >= 0 ? s.name : "Empty"));
            var b = C<Button>(g);
            var item = C<StorageItem>(g);
            b.onClick.AddListener(item.SellButtonClick);
            // The sell price is half the build cost, rounded down: a 200-coin Cottage sells for
            // 100. An entry with no spec gets the default tuple, so its blockSize is (0, 0).
            S(item, "quantityText", Tx(g, "Quantity", "0"), "itemType", type, "categoryType", si >= 0 ? s.cat : 1, "upgradeLevel", level,
                "itemName", si < 0 ? "Slot " + k : k >= 36 ? s.name + " Lv 2" : s.name, "sellBuildingPrice", si >= 0 ? s.coins / 2 : 0,
                "towerPrefab", si >= 0 ? lm.buildingObjects[type] : null, "blockSize", new Vector2(s.size, s.size));
            st.StorageBuildingsPrefabs[k] = g;
        }
    }

    /// <summary>
    /// Every goal advances by 1 per counted event; kind, building type, seed, task text, target and
    /// rewards come from the arguments.
    /// </summary>
    static ObjectivesManager.ObjectivesInEachGoal Goal(ObjectivesManager.ObjectivesInEachGoal.ObjectType kind, int type, int seed, string task, int target, int xp, int coins)
    {
        return new ObjectivesManager.ObjectivesInEachGoal
        {
            _objectType = kind, buildingType = type, seedType = seed, task = task, target = target, increamenter = 1, xpReward = xp, coinsReward = coins,
        };
    }

    static void Ambient()
    {
        var amb = At(G("Ambient"), 20f, -1f);
        // The three animation controllers below share this one array instance.
        string[] flags = { "FrontAnimationFlag", "FrontAnimationFlag2", "FrontAnimationFlag3", "FrontAnimationFlag4", "BackAnimationFlag", "BackAnimationFlag2" };
        var guard = At(Sp("Guard", amb, "Characters/Guard"), -0.83f, -2.7f);
        var g1 = C<GuardAnimationController>(guard);
        g1.objectAnimator = C<Animator>(guard);
        // Both guards get their SpriteRenderer as objectRenderer; the girl's controller gets only
        // an Animator.
        g1.objectRenderer = guard.GetComponent<SpriteRenderer>();
        g1.AnimationFlags = flags;
        var guard2 = At(Sp("Guard2", amb, "Characters/Guard2"), 0.15f, 1.18f);
        var g2 = C<Guard2AnimationController>(guard2);
        g2.objectAnimator = C<Animator>(guard2);
        g2.objectRenderer = guard2.GetComponent<SpriteRenderer>();
        g2.AnimationFlags = flags;
        var girl = At(Sp("Girl", amb, "Characters/Girl"), 0.266f, 0.152f);
        var gl = C<GirlAnimationController>(girl);
        gl.objectAnimator = C<Animator>(girl);
        gl.AnimationFlags = flags;
        var lights = G("Lights", amb);
        var ls = C<LightsScript>(lights);
        ls.sideLight = Sp("SideLight", lights, "Lights/Side");
        ls.topLight = Sp("TopLight", lights, "Lights/Top");
        var rock = At(Sp("Rock", amb, "World/Rock"), 3f, -2f);
        C<BoxCollider2D>(rock);
        C<FreeGems>(rock);
        var temp = At(G("TempText", amb), 0f, 3f);
        C<MeshRenderer>(temp);
        C<TextMesh>(temp);
        // The doubled backslash stores a backslash followed by n in the string, not a line break.
        C<Temp>(temp).str = "Welcome to\\nthe town";
        C<PassByRefAndValueScript>(G("PassByRefAndValue"));
        C<AdsController>(G("AdsController"));
    }

    // ---------- prefabs ----------

    // Children 0 TileSpace, 1 Hint, 2 seed, 3 upperTree, then UIBuilding, RewardImages (and for buildings
    // TutorialHint, constructionSpr, ProgressBar, DecomposedGO, Coins).
    static (GameObject root, Building b, UIInfo ui) Skeleton(string name, int size, bool tree)
    {
        // A tree hides TileSpace and its hint; a building gets size × size base tiles, so a 2x2
        // Cottage gets four.
        var root = Host.Prefab(name);
        C<SpriteRenderer>(root).sprite = Spr((tree ? "Trees/" : "Buildings/") + name);
        C<BoxCollider2D>(root);
        var b = C<Building>(root);
        var ts = G("TileSpace", root, !tree);
        for (int i = 0; i < size * size; i++) Sp("Tile" + i, ts, "Tiles/Base");
        // The hint rests at (0.2, 0.9), and for buildings it ping-pongs up to y = 1.1 every half
        // second.
        var hint = At(Sp("Hint", root, "Hints/Arrow", !tree), 0.2f, 0.9f);
        if (!tree)
        {
            var tp = C<TweenPosition>(hint);
            tp.from = new Vector3(0.2f, 0.9f, 0);
            tp.to = new Vector3(0.2f, 1.1f, 0);
            tp.duration = 0.5f;
            tp.style = UITweener.Style.PingPong;
        }
        Sp("seed", root, null, false);
        // Only trees get a top sprite here, at "Trees/<name>Top"; the Animator starts disabled
        // either way.
        C<Animator>(Sp("upperTree", root, tree ? "Trees/" + name + "Top" : null)).enabled = false;

        var uiGo = G("UIBuilding", root);
        // A sorting order of 100 draws the building's own UI canvas over lower canvases.
        C<Canvas>(uiGo).sortingOrder = 100;
        var ui = C<UIInfo>(uiGo);
        var up = G("UpgradePopup", uiGo, false);
        // Trees and buildings tag their popup differently, and the other panels below carry their
        // own tags.
        up.tag = tree ? "TreeCutPanel" : "UpgradePanel";
        G("Progress", up, false);
        ui.UpgradePopup = up;
        ui.buildingName = Tx(up, "Name");
        ui.buildingLevel = Tx(up, "Level");
        b.uiInfo = ui;

        var ri = G("RewardImages", root);
        C<Animator>(ri).enabled = false;
        ui.RewardImages = ri;
        // The local function R creates one reward sprite under Rewards plus a child Text object
        // with a MeshRenderer and TextMesh, returning all three so each pair of UIInfo fields is
        // filled in one assignment.
        var rw = G("Rewards", ri, false);
        (GameObject, MeshRenderer, TextMesh) R(string n)
        {
            var g = Sp(n, rw, "Rewards/" + n);
            var t = G("Text", g);
            return (g, C<MeshRenderer>(t), C<TextMesh>(t));
        }
        (ui.xpReward, ui.xpMeshR, ui.xpTextMesh) = R("xp");
        (ui.coinReward, ui.coinMeshR, ui.coinTextMesh) = R("coin");
        (ui.hapiness, ui.hapinessMeshR, ui.hapinessTextMesh) = R("happiness");
        (ui.gems, ui.gemsMeshR, ui.gemsTextMesh) = R("gems");
        (ui.chainsaw, ui.chainsawMeshR, ui.chainsawTextMesh) = R("chainsaw");
        return (root, b, ui);
    }

    static GameObject Tree(string name)
    {
        var (root, b, ui) = Skeleton(name, 1, true);
        var up = ui.UpgradePopup;
        var tci = C<TreeCutInfo>(up);
        tci.chainsawCountText = Tx(up, "ChainsawCount");
        tci.cutCostText = Tx(up, "CutCost", "1");
        ui.treeCutCostText = tci.cutCostText;
        // Bp looks up the UIInfo on UIBuilding above the popup, so CutTree receives this tree's
        // own UIInfo.
        Bp(up, "CutBtn", u => u.CutTree(u));
        var buy = Bt(up, "BuyChainsawBtn", null);
        var pcs = C<PurchaseChainsawScript>(buy.gameObject);
        // The tree's buy button opens the chainsaw purchase script on that button itself, passing
        // the tree's UIInfo.
        buy.onClick.AddListener(() => pcs.EnablePopup(ui));
        Bp(up, "Close", u => u.CloseUpgradeInfoPanel(false));
        // Tree settings: a 1x1 block, buildingType 50 and categoryType 4, neither of which any
        // Specs entry uses, and a cut cost of one chainsaw.
        S(b, "blockSize", Vector2.one, "buildingType", 50, "categoryType", 4, "buildingName", "Wild Tree", "treeCutCost", 1, "xpReward", 2);
        return root;
    }

    static GameObject BuildingPrefab((int type, int cat, int size, string name, int coins, int time, int gen, int xp, int xpRep, int happy, int unlock) s)
    {
        // Spaces are removed from the name, so "Farm Plane" becomes the prefab "FarmPlane" with
        // sprite "Buildings/FarmPlane".
        var (root, b, ui) = Skeleton(s.name.Replace(" ", ""), s.size, false);
        var up = ui.UpgradePopup;
        ui.upgradeGO = Bp(up, "UpgradeBtn", u => u.UpgradeBuilding(u)).gameObject;
        ui.upgradeCostText = Tx(up, "UpgradeCost");
        ui.upgradedSprite = Spr("UI/Upgraded");
        Bp(up, "SpeedUpCoinsBtn", u => u.SpeedUpCoins(u));
        ui.speedUpCoinCostText = Tx(up, "SpeedUpCoinCost");
        Bp(up, "Close", u => u.CloseUpgradeInfoPanel(true));

        var con = G("ConstructionPopup", ui.gameObject, false);
        con.tag = "ConstructionPanel";
        Bp(con, "SpeedUpBtn", u => u.SpeedUpConstruction(u));
        // The info text uses the same period as coinGenTotalTime: a Cottage shows "+20 coins every
        // 20 sec" and a Villa "+40 coins every 40 sec".
        Tx(G("CoinInfo", con, false), "Text", "+" + s.gen + " coins every " + (s.type == 1 ? 40 : 20) + " sec");
        ui.timeLeft = Tx(con, "TimeLeft");
        ui.speedUpUpgradeCostText = Tx(con, "SpeedUpCost");
        Bp(con, "Close", u => u.CloseConstructionPanel(true));
        ui.ConstructionPopup = con;

        var dp = G("DecomposePanel", ui.gameObject, false);
        dp.tag = "DecomposePanel";
        ui.decomposedBuildingNameTxt = Tx(dp, "Name");
        ui.decomposePanelLevTxt = Tx(dp, "Level");
        ui.satisfactionImg = Im(dp, "Satisfaction");
        ui.decomposeTimeLeftTxt = Tx(dp, "TimeLeft");
        // Maintain and clean-up buttons start non-interactable.
        ui.maintenanceGO = Bp(dp, "MaintainBtn", u => u.MaintainButtonClick(u), false).gameObject;
        ui.maintainCostText = Tx(dp, "MaintainCost");
        ui.cleanUpGO = Bp(dp, "CleanUpBtn", u => u.CleanUpButtonClick(u), false).gameObject;
        ui.cleanUpCostText = Tx(dp, "CleanUpCost");
        Bp(dp, "Close", u => u.CloseDecomposePanel());
        ui.DecomposePanel = dp;

        var crop = G("CropInfoPopup", ui.gameObject, false);
        crop.tag = "CropFarmPanel";
        ui.farmPlaneDuration = Tx(crop, "Duration");
        ui.farmPlaneCoinsReward = Tx(crop, "CoinsReward");
        ui.cropImage = Im(crop, "CropImage");
        var sh = Bp(crop, "SpeedUpHarvestBtn", u => u.SpeedUpHarvesting(u));
        C<CanvasGroup>(sh.gameObject);
        ui.speedupHarvestBtn = sh;
        ui.speedUpHarvestCostText = Tx(crop, "SpeedUpHarvestCost");
        Bp(crop, "Close", u => u.CloseFarmPanel());
        ui.cropInfoPopup = crop;
        // Both fields refer to the same popup object.
        ui.FarmPopup = crop;
        ui.coinsTimeLeft = Tx(ui.gameObject, "CoinsTimeLeft");
        ui.coinsTimeLeft.gameObject.SetActive(false);

        var th = Sp("TutorialHint", root, "Hints/Tutorial");
        th.GetComponent<SpriteRenderer>().enabled = false;
        C<HintFadeScript>(th);
        var cs = Sp("constructionSpr", root, "Construction/Site", false);
        // Types above 2 get three builder workers and types 0 to 2 get two, which matches the
        // worker scripts attached further down.
        for (int i = 0; i < (s.type > 2 ? 3 : 2); i++) Sp("Worker" + i, cs, "Workers/Builder");
        ui.ConstructionGO = cs;
        var bar = G("ProgressBar", root, false);
        G("Fill", bar);
        ui.ProgressBar = bar;
        b.bar = bar;
        var dec = Sp("DecomposedGO", root, null, false);
        var mw = G("MaintainWorkers", dec, false);
        for (int i = 0; i < 3; i++) Sp("Worker" + i, mw, "Workers/Maintainer");
        ui.DecomposedGO = dec;
        var coins = Sp("Coins", root, "UI/Coin", false);
        C<CoinManager>(coins).ui = ui;
        ui.coinsGO = coins;

        // Fetches a child by creation order, so moving the Sp calls above changes which worker
        // gets which script.
        GameObject W(GameObject p, int i) { return p.transform.GetChild(i).gameObject; }
        // Only types 0, 3 and 7 get worker animation scripts; the other buildings keep plain
        // worker sprites.
        if (s.type == 0)
        {
            for (int i = 0; i < 2; i++)
            {
                var w = C<WorkerAnimation1x1>(W(cs, i));
                w.building = b;
                w.isFront = i == 0;
            }
        }
        else if (s.type == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                var w = C<WorkerAnimation2x2>(W(cs, i));
                w.isFront = i == 0;
                w.isBack1 = i == 1;
            }
            var m4 = C<MaintainWorkerAnimationHouse4>(W(mw, 0));
            m4.isFront = true;
            var m5 = C<MaintainWorkerAnimationHouse5>(W(mw, 1));
            m5.isBack1 = true;
            m5.parent = dec;
            C<MaintainWorkerAnimationHouse6>(W(mw, 2)).parent = dec;
        }
        else if (s.type == 7)
        {
            var m7 = C<MaintainWorkerAnimationHouse7>(W(mw, 0));
            m7.isFront = true;
            m7.parent = dec;
            C<MaintainWorkerAnimationHouse9>(W(mw, 1)).isBack1 = true;
            C<MaintainWorkerAnimationHouse9>(W(mw, 2));
        }

        b.upgradedImgPath = "Buildings/Upgraded/";
        b.upgradedImgHintPath = "Buildings/UpgradedHint/";
        b.partiallyDecomposedImgPath = "Buildings/Partial/";
        // The Villa (type 1) makes coins every 40 seconds and every other building every 20.
        b.coinGenTotalTime = s.type == 1 ? 40f : 20f;
        b.XpRewardRepetitive = s.xpRep;
        b.CropImg = ui.cropImage;
        // The Smithy (type 7) takes 180 time units to decay and the rest 120; total and remaining
        // time start equal.
        int decay = s.type == 7 ? 180 : 120;
        // Only the Farm Plane (type 29) is marked as farming; the sell price is again half the
        // build cost.
        S(b, "blockSize", new Vector2(s.size, s.size), "buildingType", s.type, "categoryType", s.cat, "isFarming", s.type == 29,
            "buildingName", s.name, "upgradeLevel", 0, "placeItemCost", s.coins, "decomposeTotalTime", decay, "decomposeTimeLeft", decay,
            "maintenanceTotalTime", 10, "upgradeBuildingCost", 300, "speedUpUpgradeCost", 2, "speedUpCoinGenCost", 1, "maintainBuildingCost", 2,
            "cleanupBuildingCost", 1, "coinGenQuantity", s.gen, "hapinessReward", s.happy, "xpReward", s.xp, "sellItemCost", s.coins / 2);
        return root;
    }

    static void Tower(GameObject panel, LevelManager lm, GameObject prefab,
        (int type, int cat, int size, string name, int coins, int time, int gen, int xp, int xpRep, int happy, int unlock) s)
    {
        // Tower buttons start non-interactable and are named like "TowerBtn29_FarmPlane".
        var b = Bt(panel, "TowerBtn" + s.type + "_" + s.name.Replace(" ", ""), null, false);
        var g = b.gameObject;
        var tb = C<TowerBtn>(g);
        // The listener passes the TowerBtn from this button's own object to PickTower.
        b.onClick.AddListener(() => lm.PickTower(tb));
        var coin = G("CoinImg", g, false);
        var time = G("TimeReq", g, false);
        var reward = G("Reward", g, false);
        var unlock = G("UnlockInfo", g);
        var happy = G("Happiness", g, false);
        // The icon is created and then hidden; UnlockInfo is the only child group that starts
        // active.
        var icon = Im(g, "Building", "Icons/" + s.name).gameObject;
        icon.SetActive(false);
        // The button's sprite is read from the prefab root's renderer, so it matches the placed
        // building's sprite.
        S(tb, "buildingGO", icon, "coinImgGO", coin, "timeReqGO", time, "rewardGO", reward,
            "unlockInfoGO", unlock, "buildingFadeGO", G("BuildingFade", g, false), "happinessGO", happy, "lockGO", G("Lock", g, false),
            "buildingNameText", Tx(g, "Name"), "coinsReqText", Tx(coin, "Cost"), "timeReqText", Tx(time, "Time"),
            "coinGenText", Tx(reward, "CoinGen"), "xpRewardText", Tx(reward, "Xp"), "unlockLevelText", Tx(unlock, "UnlockLevel"),
            "happinessRewardText", Tx(happy, "HappinessReward"), "unlockAtLevel", s.unlock, "categoryType", s.cat, "buildingName", s.name,
            "blockSize", new Vector2(s.size, s.size), "towerPrefab", prefab, "sprite", prefab.GetComponent<SpriteRenderer>().sprite,
            "coinsRequired", s.coins, "coinsGen", s.gen, "xpRewardFirstTime", s.xp, "xpRewardRepetitive", s.xpRep,
            "happinessReward", s.happy, "timeRequired", s.time, "tagNo", s.type);
    }
}
