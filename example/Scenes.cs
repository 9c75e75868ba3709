/*
 * Stand-in for the Unity scenes: builds the menu (scene 0) and the game (scene 1) in code, as the
 * editor's scene files would, registers them with the stand-in engine, loads the menu and reads the
 * player's commands from standard input.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registers both scene builders before loading the menu, then runs one frame so the menu's
    /// behaviours get Start and one Update before the first command is read; Run returns on quit or
    /// at the end of input.
    /// </summary>
    public static void Main()
    {
        Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Run(Console.In);
    }

    /// <summary>
    /// The indexes here are the scene numbers the game loads by. Engine keeps builders in a
    /// dictionary, so registering an index again replaces its builder.
    /// </summary>
    public static void Register()
    {
        Engine.Register(0, BuildMenu);
        Engine.Register(1, BuildGame);
    }

    static void BuildMenu()
    {
        // MainMenuOptions and AudioSource sit on the same object, so the menu's source is taken
        // from its own GameObject.
        GameObject menuObject = Make("Menu", null, typeof(MainMenuOptions), typeof(AudioSource));
        MainMenuOptions menu = menuObject.GetComponent<MainMenuOptions>();
        menu.source = menuObject.GetComponent<AudioSource>();
        menu.clipClick = new AudioClip("click", 0.2f);

        AudioSettings audio = Make("Audio", null, typeof(AudioSettings)).GetComponent<AudioSettings>();
        audio.mixer = new AudioMixer { name = "Mixer" };
        audio.imageOn = Sprite("on");
        audio.imageOff = Sprite("off");

        // This object gets no wiring here; ChoosePlayer is handed it below.
        PlayerSelected playerSelected = Make("PlayerSelected", null, typeof(PlayerSelected)).GetComponent<PlayerSelected>();

        GameObject main = UI("MainPanel", null);
        GameObject options = UI("OptionsPanel", null);
        GameObject players = UI("PlayersPanel", null, typeof(ChoosePlayer));
        GameObject tutorial = UI("TutorialPanel", null, typeof(PanelTutorial));
        // The main panel starts as the current one, matching that it is the only panel left active
        // at the end of this method.
        menu.currentPanel = Rect(main);
        // Shared by Save, Discard, PlayersBack and TutorialClose; each returns to the main panel.
        Action back = () => menu.ChangePanel(Rect(main));

        Button("Play", main, menu.PlayGame);
        Button("Options", main, () => menu.ChangePanel(Rect(options)));
        Button("Players", main, () => menu.ChangePanel(Rect(players)));
        Button("Tutorial", main, () => menu.ChangePanel(Rect(tutorial)));
        // Built with no listener because ButtonSocial must first be added to the button's own
        // object before its method can be registered on the next line.
        GameObject share = Button("Share", main, null);
        share.GetComponent<Button>().onClick.AddListener(share.AddComponent<ButtonSocial>().ButtonTwitter);
        Button("Exit", main, menu.Exit);

        // Button returns the button's GameObject, so each icon becomes a child of its Sound or
        // Music button.
        audio.imageSound = UI("SoundIcon", Button("Sound", options, audio.ChangeSound), typeof(Image)).GetComponent<Image>();
        audio.imageMusic = UI("MusicIcon", Button("Music", options, audio.ChangeMusic), typeof(Image)).GetComponent<Image>();
        // The settings are saved or discarded before the panel switches back to main.
        Button("Save", options, () => { audio.SaveChanges(); back(); });
        Button("Discard", options, () => { audio.DiscardChanges(); back(); });

        ChoosePlayer choose = players.GetComponent<ChoosePlayer>();
        choose.imageNoLock = Sprite("unlocked");
        choose.colorSelected = new Color(1, 0.8f, 0.2f);
        choose.colorNoSelected = Color.white;
        choose.playerSelected = playerSelected;
        // Only the light skin starts unlocked; grey and dark are built locked.
        choose.panelLight = SkinPanel("LightPlayer", players, choose.PlayerSelectedLight, false);
        choose.panelGrey = SkinPanel("GreyPlayer", players, choose.PlayerSelectedGrey, true);
        choose.panelDark = SkinPanel("DarkPlayer", players, choose.PlayerSelectedDark, true);
        Button("PlayersBack", players, back);

        PanelTutorial panelTutorial = tutorial.GetComponent<PanelTutorial>();
        // Three pages, shown one at a time in imagenShow and stepped by Next and Back.
        panelTutorial.imagesTutorial = new[] { Sprite("tutorial1"), Sprite("tutorial2"), Sprite("tutorial3") };
        panelTutorial.imagenShow = UI("TutorialImage", tutorial, typeof(Image)).GetComponent<Image>();
        Button("Next", tutorial, panelTutorial.NextImage);
        Button("Back", tutorial, panelTutorial.BackImage);
        Button("TutorialClose", tutorial, back);

        // Deactivated last, after all wiring. When the load ends, Engine sends Awake and OnEnable
        // only to new root objects that are active, so these panels get neither until first shown.
        options.SetActive(false);
        players.SetActive(false);
        tutorial.SetActive(false);
    }

    // Child 0 is the skin's icon, off while locked; child 1 is the lock's text.
    static RectTransform SkinPanel(string name, GameObject parent, Action select, bool locked)
    {
        // The panel is itself a button whose click runs the select action.
        GameObject panel = Button(name, parent, select);
        // The background sprite tells locked from unlocked, while the skin's own sprite goes on
        // the icon.
        panel.GetComponent<Image>().sprite = Sprite(locked ? "locked" : "unlocked");
        // A disabled Button ignores presses, so a locked skin cannot be selected until something
        // enables it.
        panel.GetComponent<Button>().enabled = !locked;
        Image icon = UI(name + "Icon", panel, typeof(Image)).GetComponent<Image>();
        icon.sprite = Sprite(name);
        icon.enabled = !locked;
        // The lock label is visible exactly when the icon is hidden.
        Label(name + "Lock", panel, "locked").enabled = locked;
        return Rect(panel);
    }

    static void BuildGame()
    {
        // The tag is what Camera.main looks for; TileBoard uses that camera to turn clicks into
        // tiles.
        GameObject cameraObject = Make("Main Camera", null, typeof(Camera), typeof(HandlerCamera));
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);

        GameObject playerObject = Make("Player", null, typeof(Player), typeof(Animator), typeof(PlayerLevelStats), typeof(CharactersFX), typeof(AudioSource));
        playerObject.tag = "Player";
        Player player = playerObject.GetComponent<Player>();
        // The player's stats seed the bar labels below, for example "200 / 200" for life and "60 /
        // 60" for energy.
        Character(player, new Stats { speedMovement = 4, delayAttack = 1.5f, damageAttack = 30, dodge = 10, life = 200, maxLife = 200, armor = 3, energy = 60, maxEnergy = 60 });
        player.skins = new[] { Controller("Light"), Controller("Grey"), Controller("Dark") };
        // Starts on skins[0], the light skin, the one that is unlocked in the menu.
        player.anim.runtimeAnimatorController = player.skins[0];

        GameObject enemyObject = Make("Enemy", null, typeof(Enemy), typeof(CharactersFX), typeof(AudioSource), typeof(Animator));
        Enemy enemy = enemyObject.GetComponent<Enemy>();
        enemy.nameEnemy = "Skeleton";
        Character(enemy, new Stats { delayAttack = 1, damageAttack = 12, dodge = 5, life = 50, maxLife = 50, armor = 2 });
        enemy.anim.runtimeAnimatorController = Controller("Skeleton");
        DropItem dropItem = enemyObject.GetComponent<DropItem>();
        dropItem.potionHealth = Sprite("potionHealth");
        dropItem.potionEnergy = Sprite("potionEnergy");
        dropItem.rangeItemPotionHealth = 30;
        dropItem.rangeItemPotionEnergy = 30;
        // The Drop child rides along with each enemy copy; its Animator starts disabled.
        GameObject drop = Make("Drop", enemyObject, typeof(SpriteRenderer), typeof(Animator));
        drop.GetComponent<Animator>().enabled = false;
        dropItem.spriteRenderer = drop.GetComponent<SpriteRenderer>();

        GameObject exit = Make("Exit", null, typeof(CompleteLevel), typeof(SpriteRenderer));
        // The exit is tagged PathExit and later becomes the template TileBoard copies for each
        // room.
        exit.tag = "PathExit";
        exit.GetComponent<SpriteRenderer>().sprite = Sprite("stairs");
        GameObject tileSelected = Make("TileSelected", null, typeof(SpriteRenderer));
        tileSelected.GetComponent<SpriteRenderer>().sprite = Sprite("highlight");

        // Every manager sits on this one object. Singleton.Instance finds them with
        // FindObjectOfType, so each type should exist once in the scene.
        GameObject game = Make("Game", null, typeof(PlayLevelManager), typeof(PlayerInfoManager), typeof(LevelLoaderManager),
            typeof(HandlerTileSelected), typeof(PathRequestManager), typeof(TileBoard), typeof(ClosePanel));
        PlayLevelManager levelManager = game.GetComponent<PlayLevelManager>();
        levelManager.player = playerObject.transform;
        TileBoard board = game.GetComponent<TileBoard>();
        // Engine.Prefab removes these templates and their children from the scene's object list,
        // so they are never updated or found. Only the copies TileBoard instantiates take part in
        // play.
        board.prefabEnemy = Engine.Prefab(enemyObject);
        board.prefabExit = Engine.Prefab(exit);
        game.GetComponent<HandlerTileSelected>().prefabTileSelected = Engine.Prefab(tileSelected);

        PlayerInfoManager info = game.GetComponent<PlayerInfoManager>();
        info.goldUI = UI("Gold", null, typeof(UIGold), typeof(Text)).GetComponent<UIGold>();
        // The gold text is the Text component on the UIGold object itself.
        info.goldUI.textGold = info.goldUI.GetComponent<Text>();

        PlayerLifeBar lifeBar = UI("PlayerLifeBar", null, typeof(PlayerLifeBar)).GetComponent<PlayerLifeBar>();
        lifeBar.fillLifeBar = UI("LifeFill", lifeBar.gameObject, typeof(Image)).GetComponent<Image>();
        lifeBar.textLifeBar = Label("LifeText", lifeBar.gameObject, player.stats.life + " / " + player.stats.maxLife);
        PlayerEnergyBar energyBar = UI("PlayerEnergyBar", null, typeof(PlayerEnergyBar)).GetComponent<PlayerEnergyBar>();
        energyBar.fillEnergyBar = UI("EnergyFill", energyBar.gameObject, typeof(Image)).GetComponent<Image>();
        energyBar.textEnergyBar = Label("EnergyText", energyBar.gameObject, player.stats.energy + " / " + player.stats.maxEnergy);

        EnemyLifeBar enemyBar = UI("EnemyLifeBar", null, typeof(EnemyLifeBar)).GetComponent<EnemyLifeBar>();
        // The enemy's name and life sit in a child container that starts hidden, and its labels
        // start empty.
        GameObject container = UI("EnemyBar", enemyBar.gameObject);
        enemyBar.container = container.transform;
        enemyBar.textNameEnemy = Label("EnemyName", container, "");
        enemyBar.fillLifeBar = UI("EnemyFill", container, typeof(Image)).GetComponent<Image>();
        enemyBar.textLifeBar = Label("EnemyLife", container, "");
        container.SetActive(false);

        GameObject potions = UI("PotionPanel", null, typeof(PotionPanel), typeof(AudioSource));
        potions.GetComponent<AudioSource>().clip = new AudioClip("bubble", 0.5f);
        PotionPanel potionPanel = potions.GetComponent<PotionPanel>();
        // Both potion counts start at "x0".
        potionPanel.labelPotionHealth = Label("HealthPotions", potions, "x0");
        potionPanel.labelPotionEnergy = Label("EnergyPotions", potions, "x0");
        Button("DrinkHealth", potions, potionPanel.ConsumePotionHealth);
        Button("DrinkEnergy", potions, potionPanel.ConsumePotionEnergy);

        // The Image on the status object is the one handed over as the raycast blocker, and the
        // Status button is its child.
        GameObject statusObject = UI("PlayerStatus", null, typeof(PlayerStatus), typeof(Image));
        PlayerStatus status = statusObject.GetComponent<PlayerStatus>();
        status.imageBlockRayCast = statusObject.GetComponent<Image>();
        status.panelPotions = Rect(potions);
        GameObject statusButton = Button("Status", statusObject, status.OpenPanel);

        GameObject statusPanel = UI("StatusPanel", null, typeof(UIPlayerAttributes));
        status.panelStatus = Rect(statusPanel);
        UIPlayerAttributes attributes = statusPanel.GetComponent<UIPlayerAttributes>();
        attributes.goldManager = info;
        attributes.currentLevel = Label("Level", statusPanel, "");
        attributes.goldForLevelUp = Label("Price", statusPanel, "");
        attributes.textDamage = Label("Damage", statusPanel, "");
        attributes.textArmor = Label("Armor", statusPanel, "");
        attributes.textLife = Label("Life", statusPanel, "");
        attributes.textSpeedAttack = Label("SpeedAttack", statusPanel, "");
        attributes.texrDodge = Label("Dodge", statusPanel, "");
        // The button order is damage, armor, life, attack speed, then dodge. Each raise passes its
        // own amount (5, 2, 50, none, 5).
        attributes.buttons = new[]
        {
            Button("UpDamage", statusPanel, () => attributes.IncreaseDamage(5)).GetComponent<Button>(),
            Button("UpArmor", statusPanel, () => attributes.IncreaseArmor(2)).GetComponent<Button>(),
            Button("UpLife", statusPanel, () => attributes.IncreaseLife(50)).GetComponent<Button>(),
            Button("UpSpeed", statusPanel, attributes.IncreaseSpeedAttack).GetComponent<Button>(),
            Button("UpDodge", statusPanel, () => attributes.IncreaseDodge(5)).GetComponent<Button>(),
        };
        // The level shown on the Status button starts at "1".
        attributes.currentLevelButton = Label("LevelButton", statusButton, "1");
        Button("CloseStatus", statusPanel, status.ClosePanel);
        statusPanel.SetActive(false);

        GameObject nextLevel = UI("NextLevelPanel", null);
        levelManager.panelNextLevel = Rect(nextLevel);
        // The order matters. IncreaseLevel runs before SetupLevel because SetupLevel reads the
        // room size from LevelLoaderManager, so the new room takes the new level's size. The panel
        // is closed before the board is rebuilt.
        Button("NextLevel", nextLevel, () =>
        {
            game.GetComponent<LevelLoaderManager>().IncreaseLevel(true);
            game.GetComponent<ClosePanel>().Close(Rect(nextLevel));
            board.SetupLevel();
        });
        nextLevel.SetActive(false);

        GameObject gameOverObject = UI("GameOver", null, typeof(PanelGameOver), typeof(Image));
        PanelGameOver gameOver = gameOverObject.GetComponent<PanelGameOver>();
        gameOver.image = gameOverObject.GetComponent<Image>();
        gameOver.image.sprite = Sprite("gameOver");
        GameObject gameOverPanel = UI("GameOverPanel", gameOverObject);
        gameOver.panel = Rect(gameOverPanel);
        Button("PlayAgain", gameOverPanel, gameOver.PlayGame);
        Button("Quit", gameOverPanel, gameOver.Exit);
    }

    /// <summary>
    /// Used for the player and the enemy. Both objects must already hold an Animator and a
    /// CharactersFX, since those are read from the character's own GameObject.
    /// </summary>
    static void Character(Characters character, Stats stats)
    {
        GameObject go = character.gameObject;
        character.stats = stats;
        character.anim = go.GetComponent<Animator>();
        character.charactersFX = go.GetComponent<CharactersFX>();
        character.charactersFX.swishes = new[] { new AudioClip("swish", 0.3f) };
        character.charactersFX.footStep = new[] { new AudioClip("step", 0.25f) };
        character.charactersFX.deadSound = new AudioClip("dead", 1);
        // Each character gets a FloatText child carrying an Animator and a Text.
        character.animFloatText = Make("FloatText", go, typeof(Animator), typeof(Text)).GetComponent<Animator>();
    }

    /// <summary>
    /// A null parent leaves the object at the root. That matters to Engine.Load, which destroys old
    /// roots and activates only new active roots.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    static GameObject UI(string name, GameObject parent, params Type[] types)
    {
        // RectTransform comes first so the object's transform is a RectTransform, which Rect
        // relies on; the other types are then added in the order given.
        GameObject go = Make(name, parent, typeof(RectTransform));
        foreach (Type type in types)
        {
            go.AddComponent(type);
        }
        return go;
    }

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        // Every button has an Image and a Button. A null onClick leaves it with no listener.
        GameObject go = UI(name, parent, typeof(Image), typeof(Button));
        if (onClick != null)
        {
            go.GetComponent<Button>().onClick.AddListener(onClick);
        }
        return go;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = UI(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A plain cast, so it throws InvalidCastException for an object not built through UI.
    /// </summary>
    static RectTransform Rect(GameObject go) { return (RectTransform)go.transform; }
    /// <summary>
    /// A fresh Sprite on every call with only its name set; the name is what Engine.Show prints.
    /// </summary>
    static Sprite Sprite(string name) { return new Sprite { name = name }; }
    static RuntimeAnimatorController Controller(string name) { return new RuntimeAnimatorController { name = name }; }
}
