/*
 * Builds the whole game scene in code on each launch or restart and returns its GameManager. Build
 * first empties the Host, then creates the camera, the managers, the cat and its five characters,
 * trees and spawners, the UI canvas with its panels, clouds and the sound switch, and wires each
 * script's fields to the objects it needs. Objects passed through Prefab leave the live scene and
 * serve only as templates. Because Host.Clear stops the frame loop, no Awake or Start runs until
 * the next frame, so every field set here is in place before any script sees it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the scene that the saved scene file would hold, created in code with the engine stand-in.
/// Tuning values are the scene's own. The screen is 1280 x 720 pixels over a camera of orthographic size 5,
/// so one world unit is 72 pixels and the camera starts centred on (0, 0).
/// </summary>
public static class Scene
{
    /// <summary>
    /// Layer for trunks and all branch templates; touchInputMask below is 1 &lt;&lt; 8 = 256, a
    /// mask with only this layer's bit set.
    /// </summary>
    public const int TreeLayer = 8;

    public static GameManager Build()
    {
        // Clearing first lets restart reuse this method: old objects are destroyed, time returns
        // to 0 with scale 1, and the loop stops running until the next Host.Frame.
        Host.Clear();

        // Obj puts every object at z 0, so the camera is moved back to z -10 right after.
        var camera = Obj("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;
        // A camera child, so it keeps its place on screen: at 72 pixels a unit, (-7, 4.2) is 504
        // px left of centre and 302.4 px up, about 136 px from the left edge and 58 px from the
        // top. The pirate coin's targetName below refers to this name.
        Obj("ScoreTarget", -7, 4.2f, camera.transform);

        var gameManagerObject = Obj("GameManager", 0, 0, null, typeof(AudioSource));
        var gm = gameManagerObject.AddComponent<GameManager>();
        var buttons = gameManagerObject.AddComponent<ButtonScript>();

        // ButtonScript finds this object by the name AdsManager, so the name must stay as it is.
        var ads = Obj("AdsManager", 0, 0).AddComponent<AdsManagerScript>();
        ads.minAdsWaitPeriod = 3;
        ads.maxAdsWaitPeriod = 7;
        ads.initialWaitPeriod = 5;
        ads.rewardAdsWaitPeriod = 1;

        var social = Obj("Manager_Social", 0, 0).AddComponent<SocialManagerScript>();
        // Board 0 is the high score and 1 total coins; achievements run achievement_0 to
        // achievement_13; scoreAchievements must follow ScoreType's order Shuriken, Rocket,
        // Pirate; charAchievements holds ids for characters 0 to 4.
        social.leaderboards = new[] { "board_high_score", "board_total_coins" };
        social.achievements = Enumerable.Range(0, 14).Select(i => "achievement_" + i).ToArray();
        social.scoreAchievements = new[] { "achievement_shuriken", "achievement_rocket", "achievement_pirate" };
        social.charAchievements = Enumerable.Range(0, 5).Select(i => "achievement_cat_" + i).ToArray();

        // The cat, its five characters and their particles.
        var players = Obj("PLAYERS", -5, 1, null, typeof(Rigidbody2D), typeof(CircleCollider2D));
        // The cat root starts at (-5, 1), 360 px left of centre and 72 px up, with gravity scale 0
        // and a 0.5 bounciness material; the characters below are its five children.
        players.tag = "Player";
        players.GetComponent<Rigidbody2D>().gravityScale = 0;
        players.GetComponent<CircleCollider2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 0.5f };
        var player = players.AddComponent<PlayerScript>();
        player.maxVel = 20;
        player.rotateSpeed = 5;
        player.spinSound = Clip("spin");
        player.spinMinPeriod = 0.3f;
        player.spinMaxPeriod = 1f;
        player.spinMinSpeed = 360;
        player.spinMaxSpeed = 1080;
        player.bounceMinSpeed = 2;
        player.bounceMaxSpeed = 20;
        player.kickForce = new Vector3(500, 700, 0);
        player.rocketBonusScoreCD = 1;
        // rocketScore is not public, so Set writes it by reflection.
        Set(player, "rocketScore", 1);
        // Five templates, RocketBonus_1 to RocketBonus_5, each holding only a SpriteRenderer.
        player.rocketCatBonusScorePrefs = Enumerable.Range(1, 5).Select(i => Prefab(Obj("RocketBonus_" + i, 0, 0, null, typeof(SpriteRenderer)))).ToArray();

        var leaf = Fragment("LeafParticle");
        var shuriken = Fragment("Shuriken", typeof(BoxCollider2D));
        shuriken.tag = "Shuriken";
        // A trigger 0.5 units, 36 px, on each side.
        shuriken.GetComponent<BoxCollider2D>().isTrigger = true;
        shuriken.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var coin = Fragment("PirateCoin");
        coin.GetComponent<Rigidbody2D>().gravityScale = 0;
        var move = coin.AddComponent<MoveToObjScript>();
        move.isPirateParticle = true;
        move.targetName = "ScoreTarget";
        move.scoreAmt = 1;
        move.minSpeed = 2;
        move.maxSpeed = 4;
        // Indexed by character: 0, 2 and 4 share the leaf template, 1 sheds shurikens and 3 pirate
        // coins, in the order of Ninja Cat and Pirate Cat in the names given to the big cats.
        var particles = new[] { leaf, shuriken, leaf, coin, leaf };

        player.characters = new GameObject[5];
        player.indicators = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Each character is a PLAYERS child with sprite, trail, audio and animator, built
            // inactive, so none shows until a script activates one.
            var character = Obj("Character_" + i, 0, 0, players.transform, typeof(SpriteRenderer), typeof(TrailRenderer), typeof(AudioSource), typeof(Animator));
            character.SetActive(false);
            var script = character.AddComponent<CharacterScript>();
            script.particles = new[] { particles[i] };
            script.bounceSound = Clip("bounce");
            script.bounceSoundPitch = 1;
            script.gameOverSound = Clip("game over");
            script.gameoverSoundPitch = 1;
            script.bonusSound = Clip("bonus");
            player.characters[i] = character;

            // Indicators are root objects, not PLAYERS children, so they do not move with the cat;
            // each holds a Cat child 0.5 units, 36 px, below its origin.
            var indicator = Obj("Indicator_" + i, 0, 0);
            indicator.SetActive(false);
            var indicatorScript = indicator.AddComponent<IndicatorScript>();
            indicatorScript.lookAtObj = players;
            indicatorScript.maxDist = 10;
            indicatorScript.minScale = 0.3f;
            indicatorScript.maxScale = 1;
            Obj("Cat", 0, -0.5f, indicator.transform);
            player.indicators[i] = indicator;
        }

        var cameraMovement = camera.AddComponent<CameraMovement>();
        cameraMovement.player = players.transform;
        cameraMovement.speed = 5;

        // Trees: branches that trunks grow, the branches a swipe grows, the first tree and the spawned ones.
        var trunkBranches = Enumerable.Range(1, 2).Select(i => Branch("TreeBranch_" + i, new Vector2(0.2f, 1.5f))).ToArray();
        // Two trunk branch templates of 0.2 x 1.5 feed every tree, while four 0.3 x 1 templates,
        // GrowBranch_0 to GrowBranch_3, go to the GameManager.
        gm.branchPrefabs = Enumerable.Range(0, 4).Select(i => Branch("GrowBranch_" + i, new Vector2(0.3f, 1))).ToArray();
        // The first tree is live, fixed and 4 high at x -2; its root at y -5 is the screen's
        // bottom edge, since size 5 gives a half-height of 5, so the trunk spans y -5 to -1. TreeA
        // and TreeB become templates 4 and 5 high with random height and branches.
        Tree("Tree_1st", -2, -5, 4, false, trunkBranches);
        var spawner = Obj("TreeSpawner", 0, 0).AddComponent<TreeSpawnerScript>();
        spawner.trees = new[] { Prefab(Tree("TreeA", 0, -5, 4, true, trunkBranches)), Prefab(Tree("TreeB", 0, -5, 5, true, trunkBranches)) };
        spawner.leftRangeOffset = 3;
        spawner.maxRightRange = 6;

        // Ground sits 0.2 units, 14.4 px, above the bottom edge; the pebble spawner takes it as
        // its reference object.
        var ground = Obj("Ground", 0, -4.8f);
        var pebbles = Obj("PebbleSpawner", 0, 0).AddComponent<SpawnerScript>();
        pebbles.refObj = ground;
        pebbles.objects = Enumerable.Range(1, 2).Select(i =>
        {
            var pebble = Obj("Pebble_" + i, 0, 0, null, typeof(SpriteRenderer), typeof(Rigidbody2D));
            // Pebble_1 is 0.3 x 0.2 and Pebble_2 0.6 x 0.2.
            pebble.GetComponent<SpriteRenderer>().size = new Vector2(0.3f * i, 0.2f);
            pebble.GetComponent<Rigidbody2D>().isKinematic = true;
            pebble.AddComponent<ParallaxScript>().moveScale = 0.3f;
            return Prefab(pebble);
        }).ToArray();
        pebbles.rightRangeOffset = 2;
        pebbles.smallDistOffset = 0.5f;
        pebbles.useRandomPos = true;
        Obj("Boundary", 0, 0).AddComponent<BoundaryScript>();

        // The UI, on a 1280 x 720 canvas whose world position is in pixels.
        var canvas = Obj("Canvas", 640, 360, null, typeof(RectTransform)).GetComponent<RectTransform>();
        // At (640, 360) the canvas centre is the screen centre in pixels, so a child at local (x,
        // y) lands at pixel (640 + x, 360 + y): InGameScore at (-560, 320) is at (80, 680),
        // PauseButton at (600, 320) at (1240, 680).
        canvas.sizeDelta = new Vector2(1280, 720);
        var scoreText = Ui("InGameScore", canvas, -560, 320, typeof(Text));
        gm.inGameScoretext = scoreText;
        gm.inGameScore = scoreText.AddComponent<InGameScoreScript>();
        var destination = Ui("ComboDestination", canvas, 0, 300).GetComponent<RectTransform>();
        gm.comboText = Combo("ComboText", canvas, destination);
        // cloudText is a second ComboScript that GameManager does not hold; every cloud below is
        // given it.
        var cloudText = Combo("CloudText", canvas, destination);

        var ammo = Ui("AmmoBar", canvas, -560, 260);
        // The ammo bar is drawn at half scale; its three AmmoIcon images sit at local x 60, 120
        // and 180.
        ammo.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        gm.branchAmmoBar = ammo.AddComponent<BranchAmmoScript>();
        gm.branchAmmoBar.branches = Enumerable.Range(1, 3).Select(i => Ui("AmmoIcon_" + i, ammo.transform, i * 60, 0, typeof(Image))).ToArray();

        var indicatorObject = Ui("BranchIndicator", canvas, 0, 0, typeof(Image), typeof(Animator));
        // The branch indicator starts hidden and is given the canvas, its own rect and image, and
        // the ammo bar's rect.
        indicatorObject.SetActive(false);
        gm.branchIndicator = indicatorObject.AddComponent<BranchIndicatorScript>();
        gm.branchIndicator.canvasRectT = canvas;
        gm.branchIndicator.indicatorRect = indicatorObject.GetComponent<RectTransform>();
        gm.branchIndicator.indicator = indicatorObject.GetComponent<Image>();
        gm.branchIndicator.ammoBarRect = ammo.GetComponent<RectTransform>();
        gm.branchIndicator.speed = 5;

        gm.pauseButton = Ui("PauseButton", canvas, 600, 320, typeof(Button));
        // With active false, Label builds "NEW BEST!" hidden.
        gm.newScore = Label("NewScore", canvas, 0, 100, "NEW BEST!", false);
        gm.greyAnim = Ui("GreyOut", canvas, 0, 0, typeof(Image), typeof(Animator)).GetComponent<Animator>();
        gm.fallingLeaf = Ui("FallingLeaf", canvas, 200, 200, typeof(Image));
        gm.fallingLeaf.SetActive(false);

        gm.tutorial = Ui("SwipeTutorial", canvas, 0, 0);
        // The swipe tutorial starts hidden; its five images, Character_0 to Character_4, share one
        // spot at (-360, -40), and gm.tutorialCat holds them in that order.
        gm.tutorial.SetActive(false);
        Label("SwipeHint", gm.tutorial.transform, 0, -200, "Swipe on the trunk to grow a branch");
        gm.tutorialCat = Enumerable.Range(0, 5).Select(i => Ui("Character_" + i, gm.tutorial.transform, -360, -40, typeof(Image))).ToArray();

        var tutorialPanel = Ui("TutorialPanel", canvas, 0, 0, typeof(Image));
        var tutorialScript = tutorialPanel.AddComponent<TutorialScript>();
        tutorialScript.tutorialPanel = tutorialPanel;
        tutorialScript.tutorials = new[] { "Tap to kick the cat off", "Swipe on trunks to grow branches", "Pass trunks for points and coins" }
            .Select((words, i) => Label("Page_" + (i + 1), tutorialPanel.transform, 0, 0, words)).ToArray();
        tutorialScript.pageText = Label("PageText", tutorialPanel.transform, 0, -300).GetComponent<Text>();
        gm.tutorialPanel = tutorialPanel;

        // Game over: score panel, high score board, big cats, ad buttons, and the reward, rate and unlock panels.
        var scorePanel = Ui("ScorePanel", canvas, -300, 0, typeof(Image));
        // The score label carries GameOverScoreManager; GameOverButtons holds the score panel, the
        // hidden high score board and the big cat panel, in that order.
        Label("GameOverScore", scorePanel.transform, 0, 0).AddComponent<GameOverScoreManager>();
        var highScoreBoard = Ui("HighScoreBoard", canvas, -300, -250, typeof(Button));
        highScoreBoard.SetActive(false);
        var bigCatPanel = Ui("BigCatPanel", canvas, 300, 0);
        gm.GameOverButtons = new[] { scorePanel, highScoreBoard, bigCatPanel };
        buttons.watchFreeCoinsAdsButton = Ui("FreeCoinsAdsButton", canvas, -100, -300, typeof(Button));
        // Both ad buttons start hidden; ButtonScript shows free coins when the ads manager allows
        // a reward ad and double coins only when the score is above 0.
        buttons.watchFreeCoinsAdsButton.SetActive(false);
        buttons.watchDoubleCoinsAdsButton = Ui("DoubleCoinsAdsButton", canvas, 100, -300, typeof(Button));
        buttons.watchDoubleCoinsAdsButton.SetActive(false);

        var bigCatManager = Obj("BigCatManager", 0, 0).AddComponent<BigCatManager>();
        // Requirements by character number: Orange Cat 0, Ninja Cat 100, Rocket Cat 300, Pirate
        // Cat 600, Iron Cat 1000, in the same order as names below.
        bigCatManager.unlockCharTotalCoinReqs = new[] { 0, 100, 300, 600, 1000 };
        bigCatManager.UnlockCharConfirmPanel = Label("UnlockConfirmPanel", canvas, 0, 0, "Unlock this cat?", false);
        string[] names = { "Orange Cat", "Ninja Cat", "Rocket Cat", "Pirate Cat", "Iron Cat" };
        // Five big cats, all at the big cat panel's origin; GameManager gets the same array.
        bigCatManager.bigCats = Enumerable.Range(0, 5).Select(i => BigCat(i, names[i], bigCatPanel.transform, bigCatManager)).ToArray();
        gm.bigCats = bigCatManager.bigCats;
        gm.bigCatManager = bigCatManager;
        // TapFinger becomes a template: Host.Prefab takes it out of the live scene, though it
        // stays a canvas child; TapFingerPos marks a point 150 px below the big cat panel's
        // centre.
        gm.tapFingerTutorial = Prefab(Ui("TapFinger", canvas, 0, 0, typeof(Image)));
        gm.tapfingerSpawnPos = Ui("TapFingerPos", bigCatPanel.transform, 0, -150).transform;

        var unlockPanel = Ui("UnlockPanel", canvas, 0, 0, typeof(Image));
        var orangeCat = Ui("OrangeCat", unlockPanel.transform, 0, 0, typeof(ParticleSystem), typeof(AudioSource));
        var reveal = orangeCat.AddComponent<UnlockPanelOrangeCatScript>();
        reveal.particle = orangeCat.GetComponent<ParticleSystem>();
        reveal.bcMG = bigCatManager;
        // Four images and four particle objects, NewCat_1 to NewCat_4, stacked at the reveal
        // object's origin.
        reveal.newCats = Enumerable.Range(1, 4).Select(i => Ui("NewCat_" + i, orangeCat.transform, 0, 0, typeof(Image))).ToArray();
        reveal.newCatParticles = Enumerable.Range(1, 4).Select(i => Ui("NewCatParticle_" + i, orangeCat.transform, 0, 0, typeof(ParticleSystem))).ToArray();
        reveal.catName = Label("CatName", orangeCat.transform, 0, 200).GetComponent<Text>();
        reveal.button = Ui("BackButton", orangeCat.transform, 0, -250, typeof(Button));
        reveal.shakingSound = Clip("shaking");
        reveal.explosionSound = Clip("explosion");
        reveal.finishSound = Clip("finish");
        reveal.myAudio = orangeCat.GetComponent<AudioSource>();
        // The reveal and its panel are deactivated only after every field is set, and both stay
        // hidden until a script shows them.
        orangeCat.SetActive(false);
        unlockPanel.AddComponent<UnlockPanelScript>().orangeCat = orangeCat;
        unlockPanel.SetActive(false);
        bigCatManager.unlockCharPanel = unlockPanel;

        var rewardPanel = Ui("RewardPanel", canvas, 0, 0, typeof(Animator), typeof(ParticleSystem), typeof(AudioSource));
        var reward = rewardPanel.AddComponent<RewardPanelScript>();
        reward.rewardCoinText = Label("RewardCoinText", rewardPanel.transform, 0, 0).GetComponent<Text>();
        reward.rewardPanelAnimator = rewardPanel.GetComponent<Animator>();
        // The coin text gets an Animator of its own, separate from the panel's.
        reward.rewardTextPanelAnimator = reward.rewardCoinText.gameObject.AddComponent<Animator>();
        reward.particle = rewardPanel.GetComponent<ParticleSystem>();
        reward.coinSound = Clip("coins");
        rewardPanel.SetActive(false);
        gm.rewardPanel = rewardPanel;
        gm.minCoinReward = 20;
        gm.maxCoinReward = 60;

        var rate = Obj("RateManager", 0, 0).AddComponent<RateManagerScript>();
        // The rate board is built hidden; the red icon sits at pixel (1240, 40) and also starts
        // hidden.
        rate.rateBoard = Label("RateBoard", canvas, 0, 0, "Enjoying the game? Rate it!", false);
        rate.redRateIcon = Ui("RedRateIcon", canvas, 600, -320, typeof(Image));
        rate.redRateIcon.SetActive(false);
        gm.rateManager = rate;

        // Clouds drift left between CloudBot and CloudTop.
        Obj("CloudTop", 0, 4);
        // CloudTop is 4 units, 288 px, above centre; CloudBot lies on the centre line.
        Obj("CloudBot", 0, 0);
        for (int i = 1; i <= 4; i++)
        {
            var cloud = Obj("Cloud_" + i, 0, 0, null, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(AudioSource));
            cloud.GetComponent<CircleCollider2D>().isTrigger = true;
            cloud.GetComponent<Rigidbody2D>().isKinematic = true;
            // Alpha 150/255, about 0.59, leaves clouds partly see-through.
            cloud.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 150f / 255f);
            var script = cloud.AddComponent<CloudScript>();
            script.minSpeed = -1;
            script.maxSpeed = -0.33f;
            script.minScale = 0.8f;
            script.maxScale = 1.5f;
            // Each cloud has its own particle child, but all four share the one cloudText.
            script.particle = Obj("CloudParticle", 0, 0, cloud.transform).AddComponent<ParticleSystem>();
            script.coinPickUpSound = Clip("coin pick-up");
            script.audio = cloud.GetComponent<AudioSource>();
            script.cloudText = cloudText;
        }

        // The sound switch: a cat resting above a branch off to the left lands at launch.
        var soundBranch = Obj("SoundBranch", -7.5f, -2, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
        // Tagged TreeBranch but not put on TreeLayer, unlike the branch templates.
        soundBranch.tag = "TreeBranch";
        soundBranch.GetComponent<Rigidbody2D>().isKinematic = true;
        soundBranch.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.2f);
        soundBranch.AddComponent<TreeBranchScript>().bounceSound = Clip("sound on");
        // FadeAway here and SpinScript below are added disabled and act only once something
        // enables them.
        soundBranch.AddComponent<FadeAway>().fadeSpeed = 1;
        soundBranch.GetComponent<FadeAway>().enabled = false;
        // The cat rests exactly on the branch: its bottom, -1.6 - 0.3 = -1.9, meets the branch
        // top, -2 + 0.2 / 2 = -1.9. At x -7.5 both are 540 px left of centre, 100 px from the left
        // edge.
        var soundCat = Obj("SoundCat", -7.5f, -1.6f, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D));
        soundCat.tag = "Player";
        soundCat.GetComponent<CircleCollider2D>().radius = 0.3f;
        // 360 degrees a second is one turn a second once enabled.
        soundCat.AddComponent<SpinScript>().spinSpeed = 360;
        soundCat.GetComponent<SpinScript>().enabled = false;

        gm.player = players;
        gm.touchInputMask = 1 << TreeLayer;
        gm.countSound = Clip("count");
        // Time scale spans 1 to 1.5 over scores 0 to 1000; maxScore equals Constants.maxScore.
        gm.minTimeScale = 1;
        gm.maxTimeScale = 1.5f;
        gm.minScore = 0;
        gm.maxScore = 1000;
        return gm;
    }

    /// <summary>
    /// SetParent comes before localPosition, so (x, y) is relative to the parent, or to the world
    /// when parent is null; z is always 0.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Every UI object gets a RectTransform ahead of the given types.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float x, float y, params Type[] types) =>
        Obj(name, x, y, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());

    static GameObject Label(string name, Transform parent, float x, float y, string words = "", bool active = true)
    {
        var label = Ui(name, parent, x, y, typeof(Text));
        label.GetComponent<Text>().text = words;
        label.SetActive(active);
        return label;
    }

    /// <summary>
    /// Returns the same object for chaining; it and all its children leave the live scene but keep
    /// their parent.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        Host.Prefab(go);
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Reaches only non-public instance fields: a public field or a wrong name gives null from
    /// GetField and a NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

    static ComboScript Combo(string name, RectTransform canvas, RectTransform destination)
    {
        var text = Label(name, canvas, 0, 0);
        var combo = text.AddComponent<ComboScript>();
        combo.canvasRectT = canvas;
        combo.comboTextRect = text.GetComponent<RectTransform>();
        combo.destinationRect = destination;
        combo.comboText = text.GetComponent<Text>();
        combo.speed = 3;
        return combo;
    }

    static GameObject Fragment(string name, params Type[] types)
    {
        // Every fragment template is a kinematic SpriteRenderer and Rigidbody2D plus any extra
        // types, with the same FragmentScript ranges for all three kinds.
        var fragment = Obj(name, 0, 0, null, new[] { typeof(SpriteRenderer), typeof(Rigidbody2D) }.Concat(types).ToArray());
        fragment.GetComponent<Rigidbody2D>().isKinematic = true;
        var script = fragment.AddComponent<FragmentScript>();
        script.minScale = 0.2f;
        script.maxScale = 0.5f;
        script.minXForce = -20;
        script.maxXForce = 20;
        script.minYForce = 10;
        script.maxYForce = 30;
        script.minSpawnNum = 2;
        script.maxSpawnNum = 5;
        return Prefab(fragment);
    }

    /// <summary>A branch prefab: it pivots at its centre, and fades and falls once hit.</summary>
    static GameObject Branch(string name, Vector2 size)
    {
        // Sprite and collider share the size; the leaf child sits size.y / 2 above the centre, so
        // for a 0.3 x 1 GrowBranch it is 0.5 up, at the branch's end.
        var branch = Obj(name, 0, 0, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
        branch.tag = "TreeBranch";
        branch.layer = TreeLayer;
        branch.GetComponent<SpriteRenderer>().size = size;
        branch.GetComponent<BoxCollider2D>().size = size;
        branch.GetComponent<Rigidbody2D>().isKinematic = true;
        branch.AddComponent<TreeBranchScript>().bounceSound = Clip("branch");
        var leaf = Obj("Leaf", 0, size.y / 2, branch.transform, typeof(SpriteRenderer));
        leaf.transform.localEulerAngles = new Vector3(0, 0, 90);
        // Branch and leaf each fade their own SpriteRenderer, so both get a disabled FadeAway.
        foreach (var target in new[] { branch, leaf })
        {
            target.AddComponent<FadeAway>().fadeSpeed = 1;
            target.GetComponent<FadeAway>().enabled = false;
        }
        return Prefab(branch);
    }

    /// <summary>A tree: its root at the foot, a trunk of the given height above it, and a platform at the foot.</summary>
    static GameObject Tree(string name, float x, float y, float height, bool random, GameObject[] branches)
    {
        var tree = Obj(name, x, y);
        // The trunk's centre is height / 2 above the root so it spans root to root + height:
        // height 4 at y -5 gives a trunk from -5 to -1 centred at -3.
        var trunk = Obj("Trunk", 0, height / 2, tree.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource));
        trunk.tag = "TreeTrunk";
        trunk.layer = TreeLayer;
        trunk.GetComponent<SpriteRenderer>().size = new Vector2(0.5f, height);
        trunk.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, height);
        var script = trunk.AddComponent<TrunkScript>();
        script.branches = branches;
        // One flag sets both random height and random branches.
        script.randomHeight = random;
        script.randomBranches = random;
        script.pointSound = Clip("point");
        var platform = Obj("TreePlatform", 0, 0, tree.transform, typeof(BoxCollider2D));
        platform.tag = "TreePlatform";
        // A 2 x 0.4 platform at the root.
        platform.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.4f);
        return tree;
    }

    /// <summary>A big cat: its lock badge with the price, and its speech two levels below it.</summary>
    static GameObject BigCat(int n, string catName, Transform parent, BigCatManager manager)
    {
        // Names run Image_Big Cat_0 to Image_Big Cat_4; the lock badge is 100 px below the cat,
        // its price 40 px below the badge, and the dialogue 150 px above.
        var cat = Ui("Image_Big Cat_" + n, parent, 0, 0, typeof(RawImage), typeof(Animator));
        var lockedText = Label("LockedText", cat.transform, 0, -100);
        var badge = lockedText.AddComponent<LockedTextScript>();
        badge.text = lockedText.GetComponent<Text>();
        badge.myself = lockedText.AddComponent<RawImage>();
        badge.myButton = lockedText.AddComponent<Button>();
        badge.myAnimator = lockedText.AddComponent<Animator>();
        badge.priceAmountText = Label("Price", lockedText.transform, 0, -40).GetComponent<Text>();
        var dialogue = Ui("DialoguePanel", cat.transform, 0, 150, typeof(Image));
        var speech = Label("Words", dialogue.transform, 0, 0);
        var words = speech.AddComponent<TextScript>();
        words.text = speech.GetComponent<Text>();
        words.bigCatManager = manager;
        words.lockedWords1 = "Let me out!";
        words.unlockWords1 = "I'm " + catName + "!";
        words.unlockWords2 = "Tap me to change cats.";
        words.unlockWords3 = "Let's fly!";
        words.comingSoonWords1 = "Coming soon...";
        words.comingSoonWords2 = "Still training!";
        var bigCat = cat.AddComponent<BigCatScript>();
        bigCat.lockedText = lockedText;
        bigCat.displayText = words;
        bigCat.dialoguePanel = dialogue;
        bigCat.myAnimator = cat.GetComponent<Animator>();
        bigCat.bigCatManager = manager;
        return cat;
    }
}
