// The game's four scenes, built in code as their scene files would hold them (Unity's scenes are not part of
// the scripts). Missing art is a blank placeholder: named sprites of a blank texture, animations of a few of them.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The keys are the scene names used elsewhere: Program starts MainMenuScreen when given no
    /// scene, and the level's BackToTheFuture trigger names Credits, so each key must match those
    /// strings exactly.
    /// </summary>
    public static void Register()
    {
        Host.scenes["MainMenuScreen"] = MainMenuScreen;
        Host.scenes["Credits"] = Credits;
        Host.scenes["PlayerSelectionScreen"] = PlayerSelectionScreen;
        Host.scenes["firstLevel_FINAL"] = FirstLevel;
    }

    static void MainMenuScreen()
    {
        Camera camera = Camera("Main Camera", new Vector3(0, 0, -10), "MainCamera");
        MainMenu menu = Go("MainMenu", Vector3.zero).AddComponent<MainMenu>();
        menu.buttons = Go("buttons", Vector3.zero, menu.transform).transform;
        // The three choices are pictures under one buttons parent, at x 0, 20 and 40. MainMenu
        // receives that parent rather than the pictures, and the sheriff building starts inactive.
        Picture("play", new Vector3(0, 0, 0), menu.buttons);
        Picture("credits", new Vector3(20, 0, 0), menu.buttons);
        Picture("quit", new Vector3(40, 0, 0), menu.buttons);
        menu.sheriffBuilding = Picture("sheriffBuilding", new Vector3(0, 0, 5), null, false).gameObject;
        menu.hand = Picture("hand", new Vector3(-3, 0, 0), menu.transform);
        // Image effects are components on the camera's own GameObject, so the post-process is
        // added there and handed to the menu.
        menu.pixels = camera.gameObject.AddComponent<PixelPostProcess>();
    }

    static void Credits()
    {
        Camera camera = Camera("Main Camera", new Vector3(0, 0, -10), "MainCamera");
        Credits credits = Go("Credits", Vector3.zero).AddComponent<Credits>();
        credits.pixels = camera.gameObject.AddComponent<PixelPostProcess>();
        // The single text mesh holds every credit, split by newline characters.
        Text("credits text", Vector3.zero, credits.transform, "Bud & Terence\nTORTAREL 2013\nthanks for playing");
    }

    static void PlayerSelectionScreen()
    {
        // Only the game camera is tagged MainCamera. The GUI camera stands 100 units along x, the
        // same offset the level's GUI camera uses, which keeps GUI objects apart from the scene.
        Camera("GameCamera", new Vector3(0, 2, -10), "MainCamera");
        Camera("GUICamera", new Vector3(100, 0, -10));
        DialogueView();
        Go("MenuInputManager", Vector3.zero).AddComponent<MenuInputManager>();

        PlayerSelectionScreen screen = Go("PlayerSelectionScreen", Vector3.zero).AddComponent<PlayerSelectionScreen>();
        // player1Button starts selected and player2Button does not, so exactly one of the two
        // holds the selection when the screen opens.
        screen.player1Button = SelectionButton("player1Button", new Vector3(-4, 0, 0), screen.transform, true);
        screen.player2Button = SelectionButton("player2Button", new Vector3(4, 0, 0), screen.transform, false);
        screen.hand = Picture("hand", new Vector3(0, -2, 0), screen.transform).transform;

        PlayerSelectionDialogue cinema = Go("PlayerSelectionDialogue", Vector3.zero).AddComponent<PlayerSelectionDialogue>();
        // Both use the base CharacterCommander, whose beat 'em up hooks are empty, so they do
        // nothing but send StartDialogue while a dialogue plays.
        cinema.trinity = Character<CharacterCommander>("trinity", new Vector3(-1.5f, 0.5f, 0), Game.FACTIONS.GOOD, 100, Attack("slap", "Slap", 2, 10));
        cinema.bambino = Character<CharacterCommander>("bambino", new Vector3(1.5f, 0.5f, 0), Game.FACTIONS.GOOD, 100, Attack("slap", "Slap", 2, 10));
        // A negative x scale mirrors bambino's sprite. y keeps the 1.1547 stretch that Character
        // gives every sprite, which assigning the whole scale here would otherwise drop.
        cinema.bambino.view.sprite.transform.localScale = new Vector3(-1, 1.1547f, 1);
        cinema.siCapo = Picture("siCapo", new Vector3(0, 0.5f, 0)).gameObject;
    }

    static void FirstLevel()
    {
        // Every trigger built below receives this SceneManager as its currentScene.
        SceneManager scene = Go("SceneManager", Vector3.zero).AddComponent<SceneManager>();

        Character bud = Character<CharacterCommander_Player>("Bud", new Vector3(0, 0.5f, 0), Game.FACTIONS.GOOD, 100,
            Attack("slap", "Slap", 2, 10), Attack("punch", "Punch", 3, 15));
        // The tags tell the two players apart: Bud is steered by CharacterCommander_Player with
        // strength 1.5, Terence by CharacterCommander_CPU.
        bud.gameObject.tag = "PLAYER1";
        bud.stats.strength = 1.5f;
        bud.gameObject.AddComponent<CombatFilter_Bambino>();
        // Only Bud's sprite gets a SpriteSnapper.
        bud.view.sprite.gameObject.AddComponent<SpriteSnapper>();
        Character terence = Character<CharacterCommander_CPU>("Terence", new Vector3(-2, 0.5f, -1), Game.FACTIONS.GOOD, 100,
            Attack("slap", "Slap", 2, 10), Attack("kick", "Kick", 3, 15));
        terence.gameObject.tag = "PLAYER2";
        // Worked: a 400 by 1 by 40 box centred at (50, -0.5, 0) spans x -150 to 250, y -1 to 0 and
        // z -20 to 20. Its top is therefore at y 0, just under characters placed at y 0.5. It is
        // solid, not a trigger.
        Box(Go("ground", new Vector3(50, -0.5f, 0)), new Vector3(400, 1, 40), false).gameObject.tag = "GROUND";

        // The director: a pixel perfect camera over the game camera
        PixelPerfectCamera director = Go("Director", new Vector3(-1, 0.5f, -8.73f)).AddComponent<PixelPerfectCamera>();
        // The game camera is a child of the Director at the Director's own position, so moving the
        // Director moves the view.
        director.ppCamera = Camera("GameCamera", director.transform.position, "MainCamera", director.transform);
        // It renders into a 320 by 180 texture with a 24-bit depth buffer instead of straight to
        // the screen.
        director.ppCamera.targetTexture = new RenderTexture(320, 180, 24);
        director.pixelFilter = director.ppCamera.gameObject.AddComponent<PixelPostProcess>();
        // Both players are the Director's targets.
        director.targets.Add(bud.transform);
        director.targets.Add(terence.transform);
        Go("cameraEdges", Vector3.zero).AddComponent<CameraEdgeConstraints>();
        Webcam2Texture webcam = Go("webcam", Vector3.zero).AddComponent<Webcam2Texture>();
        // The webcam's overlay is a second image effect on the game camera, next to the pixel
        // post-process.
        webcam.screenOverlay = director.ppCamera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>();
        webcam.director = director.gameObject;

        // GUI: players' stats, pause menu, dialogue bubbles, tutorials
        Camera gui = Camera("GUICamera", new Vector3(100, 0, -10));
        // The pause menu is built under the GUI camera, inactive, and handed to GUICamera.
        gui.gameObject.AddComponent<GUICamera>().pauseMenu = PauseMenu(gui.transform);
        // The two stat panels stand at x 96 and 104, four units either side of the GUI camera's x
        // 100, both at y 4.
        PlayerStats("GUIPlayer1", bud, gui.transform, new Vector3(96, 4, 0));
        PlayerStats("GUIPlayer2", terence, gui.transform, new Vector3(104, 4, 0));
        DialogueView();
        Tutorial();

        // Things to pick up: food and a weapon
        Item(Go("beer", new Vector3(3, 0.5f, 2)), true, false);
        Item(Go("beancan", new Vector3(5, 0.5f, 2)), true, false);
        Item bottle = Item(Go("bottle", new Vector3(3, 0.5f, -2)), false, true);
        // Only the bottle gets a damage multiplier, a pieces picture and a breaking sound. The
        // pieces start inactive as its child, at its own position.
        bottle.damageMultiplierOnAttack = 2;
        bottle.pieces = Picture("bottle pieces", bottle.transform.position, bottle.transform, false).gameObject;
        bottle.breakSfx = new AudioClip { name = "bottleBreak" };

        // The street: the first wave, then a dialogue
        SceneTrigger firstWave = Trigger("firstWave", new Vector3(8, 2.5f, 0), new Vector3(1, 4, 40), scene, true);
        firstWave.activateEnemiesOnEnter = firstWave.playMusicOnEnter = firstWave.activateTriggersOnKillAll = true;
        firstWave.music = new AudioClip { name = "music_street" };
        for (int i = 0; i < 3; i++)
            firstWave.enemies.Add(Enemy("enemy" + (i + 1), new Vector3(14 + i, 0.5f, i - 1), 60, false));
        // This trigger sits far below the ground at y -50 with a 1 unit box and starts disabled;
        // firstWave lists it in triggersToEnable.
        SceneTrigger dialogue = Trigger("dialogueTrigger", new Vector3(0, -50, 0), Vector3.one, scene, false);
        dialogue.startDialogueOnEnable = dialogue.activateNextObjectiveOnEnable = true;
        dialogue.dialogue = "street01";
        // The objective strings are names of objects built here: saloon is the minigame's
        // GameObject, while bossTrigger and firstWave are triggers.
        dialogue.nextObjective = "saloon";
        firstWave.triggersToEnable.Add(dialogue);

        // The saloon: opened by the dialogue, its minigame ends at endMinigameSaloon
        Minigame_Saloon saloon = Go("saloon", new Vector3(30, 0.5f, 3), null, false).AddComponent<Minigame_Saloon>();
        Box(saloon.gameObject, new Vector3(2, 4, 2), true);
        saloon.finestre = new[] { Picture("window1", new Vector3(29, 3, 5)).gameObject, Picture("window2", new Vector3(31, 3, 5)).gameObject };
        saloon.enemies = new List<Character>();
        for (int i = 0; i < 3; i++)
        {
            // The three saloon enemies share one spot at (30, 0.5, 7), start inactive and carry
            // ItemCharacter, like the prefab enemy below.
            Character inside = Enemy("saloonEnemy" + (i + 1), new Vector3(30, 0.5f, 7), 60, false);
            inside.gameObject.AddComponent<ItemCharacter>();
            saloon.enemies.Add(inside);
        }
        // The prefab enemy is the only one built active, and it gets ItemCharacter after
        // Host.Prefab has returned it.
        saloon.enemyPrefab = Host.Prefab(Enemy("enemy", Vector3.zero, 60, true));
        saloon.enemyPrefab.gameObject.AddComponent<ItemCharacter>();
        // Like the other off-ground triggers it sits at y -50. These triggers stand at z 0, 10, 20
        // and 30, so their 1 unit boxes never overlap.
        SceneTrigger toSaloon = Trigger("toSaloon", new Vector3(0, -50, 10), Vector3.one, scene, false);
        // toSaloon lists the saloon object to enable and the door's animation to play.
        toSaloon.enableObjsOnEnable = toSaloon.playAnimationOnEnable = true;
        toSaloon.objsToEnable.Add(saloon.gameObject);
        Animation door = Picture("saloonDoor", new Vector3(30, 1, 5)).gameObject.AddComponent<Animation>();
        door.clip = new AnimationClip { name = "saloonDoorOpen" };
        toSaloon.animations.Add(door);
        SceneTrigger endSaloon = Trigger("endMinigameSaloon", new Vector3(0, -50, 20), Vector3.one, scene, false);
        endSaloon.activateNextObjectiveOnEnable = true;
        endSaloon.nextObjective = "bossTrigger";

        // The boss fight: bombs, a spawner of items, and the way back to the credits
        Character boss = Enemy("Boss", new Vector3(52, 0.5f, 0), 200, false);
        RandomItemSpawner spawner = boss.gameObject.AddComponent<RandomItemSpawner>();
        // The spawner starts disabled; its item choices are a beer and a beancan, both passed
        // through Host.Prefab.
        spawner.enabled = false;
        spawner.items = new[] { Host.Prefab(Item(Go("beer", Vector3.zero), true, false)), Host.Prefab(Item(Go("beancan", Vector3.zero), true, false)) };
        // The boss area starts inactive and is in bossTrigger's objsToEnable; its bomb is the TNT
        // built by Tnt.
        BossDynamiteFight fight = Go("bossArea", new Vector3(50, 0, 0), null, false).AddComponent<BossDynamiteFight>();
        fight.boss = boss;
        fight.bomb = Host.Prefab(Tnt()).gameObject;
        // Same 1 by 4 by 40 wall shape as firstWave, here spanning x 44.5 to 45.5, a few units
        // before the boss at x 52.
        SceneTrigger bossTrigger = Trigger("bossTrigger", new Vector3(45, 2.5f, 0), new Vector3(1, 4, 40), scene, true);
        bossTrigger.activateEnemiesOnEnter = bossTrigger.enableObjsOnEnter = bossTrigger.playMusicOnEnter = bossTrigger.disableCurrentTriggerOnEnter = true;
        bossTrigger.enemies.Add(boss);
        bossTrigger.objsToEnable.Add(fight.gameObject);
        bossTrigger.music = new AudioClip { name = "music_boss" };
        SceneTrigger back = Trigger("BackToTheFuture", new Vector3(0, -50, 30), Vector3.one, scene, false);
        back.loadSceneOnEnable = true;
        // Credits is one of the names that Register maps.
        back.nameScene = "Credits";

        NextObjective marker = Picture("nextObjective", Vector3.zero).gameObject.AddComponent<NextObjective>();
        // The marker starts on firstWave, the GameObject name of the first trigger.
        marker.nextObjective = "firstWave";
        ShaderMetallicFlicker star = Go("sheriffStar", new Vector3(-5, 3, 5)).AddComponent<ShaderMetallicFlicker>();
        // The star's renderer field gets a MeshRenderer added to the star's own object.
        star.renderer = star.gameObject.AddComponent<MeshRenderer>();
    }

    // ---------------------------------------------------------------- the scenes' parts

    static readonly string[] moves = { "Idle", "Walk", "Parry", "HitFront", "HitBack", "FallBack", "FallRollBack", "FallRollFront", "GetUpFront", "Grabbed", "Throwed" };

    static AttackDefinition Attack(string name, string animation, int actionFrame, float damage)
    {
        // Every attack waits 1 to 2 between uses and plays a single OnBegin animation. actionFrame
        // is the animator frame AttackInstance compares against to land the blow.
        var attack = new AttackDefinition { name = name, damage = damage, cooldownMin = 1, cooldownMax = 2, actionFrame = actionFrame };
        // Resources.Load returns null when no resource has that path, and the attack is then left
        // without a clip.
        attack.audioClip = (AudioClip)Resources.Load("SoundFx/schiaffo01_t");
        attack.animations.Add(new AttackDefinitionAnimation { trigger = AttackDefinitionAnimation.TRIGGER.OnBegin, animation = animation });
        return attack;
    }

    /// <summary>
    /// T chooses the commander, the only part that varies. Stats, hitbox, state machine, commander
    /// and view are added in this order on one GameObject.
    /// </summary>
    static Character Character<T>(string name, Vector3 position, Game.FACTIONS faction, float health, params AttackDefinition[] attacks) where T : CharacterCommander
    {
        GameObject go = Go(name, position);
        Character character = go.AddComponent<Character>();
        CharacterStats stats = go.AddComponent<CharacterStats>();
        stats.faction = faction;
        stats.health = health;
        stats.attacks.AddRange(attacks);
        go.AddComponent<CharacterHitbox>();
        go.AddComponent<StateMachine>();
        go.AddComponent<T>();
        CharacterView view = go.AddComponent<CharacterView>();
        // The body collider is a solid 1 by 1 by 2 box.
        view.characterCollider = Box(go, new Vector3(1, 1, 2), false);
        view.agent = go.AddComponent<NavMeshAgent>();
        view.audio = go.AddComponent<AudioSource>();
        // Track positions are pixels from the sprite's origin: the right hand at (12, 18) sorts in
        // front with 1, the left at (-10, 18) behind with -1.
        view.hands.Add(new CharacterHand { id = "right", trackPosition = new Vector2(12, 18), trackSort = 1 });
        view.hands.Add(new CharacterHand { id = "left", trackPosition = new Vector2(-10, 18), trackSort = -1 });

        // The sprite child is created at the character's own position, so it sits at local zero,
        // and its art is named after the character.
        view.sprite = Picture(Go("sprite", position, go.transform), name);
        view.sprite.transform.localScale = new Vector3(1, 1.1547f, 1);
        view.animator = view.sprite.gameObject.AddComponent<SpriteAnimator>();
        view.animator.spriteRenderer = view.sprite;
        foreach (string move in moves)
            view.animator.animations.Add(Animation(move, 4));
        // Each attack adds the animation named by its first entry, so an attack needs at least one
        // entry. Bud's slap and punch give 11 + 2 = 13 animations.
        foreach (AttackDefinition attack in attacks)
            view.animator.animations.Add(Animation(attack.animations[0].animation, 4));

        // Slots 0 and 1 sit 0.9 either side in x. Slots 2 and 3, at (-3, 0, 1.5) and (3, 0, -1.5),
        // lie farther out and are marked external by i >= 2.
        Vector3[] slots = { new Vector3(-0.9f, 0, 0), new Vector3(0.9f, 0, 0), new Vector3(-3, 0, 1.5f), new Vector3(3, 0, -1.5f) };
        for (int i = 0; i < slots.Length; i++)
            Go("slot" + i, position + slots[i], go.transform).AddComponent<CharacterSlot>().external = i >= 2;
        return character;
    }

    static Character Enemy(string name, Vector3 position, float health, bool active)
    {
        // Every enemy is EVIL, driven by CharacterCommander_EnemyAI, with a single punch of 5
        // damage.
        Character enemy = Character<CharacterCommander_EnemyAI>(name, position, Game.FACTIONS.EVIL, health, Attack("punch", "Punch", 2, 5));
        // Callers pass false for enemies that a trigger or area turns on later, and true only for
        // the prefab.
        enemy.gameObject.SetActive(active);
        return enemy;
    }

    static Item Item(GameObject go, bool eatable, bool weapon)
    {
        Item item = go.AddComponent<Item>();
        // Pickable must run first, because it creates the animator that EATING is added to.
        Pickable(item);
        item.eatable = eatable;
        item.weapon = weapon;
        // EATING has four frames and carries hEATED as its message on end.
        item.animator.animations.Add(Animation("EATING", 4, "hEATED"));
        return item;
    }

    static ItemTnt Tnt()
    {
        GameObject go = Go("tnt", Vector3.zero);
        ItemTnt tnt = go.AddComponent<ItemTnt>();
        Pickable(tnt);
        // The countdown text stands one unit above the bomb.
        tnt.countdownText = Text("tnt countdown", new Vector3(0, 1, 0), go.transform);
        // The explosion animator is built on its own picture, passed through Host.Prefab, then
        // given a four-frame Explode animation.
        tnt.explosionAnimator = Host.Prefab(Picture("explosion", Vector3.zero).gameObject.AddComponent<SpriteAnimator>());
        tnt.explosionAnimator.animations.Add(Animation("Explode", 4));
        Rigidbody body = go.GetComponent<Rigidbody>();
        // Pickable makes items kinematic triggers; the bomb is switched to a solid body moved by
        // physics, so it falls and collides.
        body.isKinematic = false;
        go.GetComponent<Collider>().isTrigger = false;
        return tnt;
    }

    static void Pickable(Item item)
    {
        // The sprite and animator sit on the item's own GameObject, with art named after the item.
        // The box is a 0.6 cube trigger, the rigidbody is kinematic, and only GOOD characters may
        // grab the item.
        item.sprite = Picture(item.gameObject, item.name);
        item.animator = item.gameObject.AddComponent<SpriteAnimator>();
        item.animator.animations.Add(Animation("Idle", 1));
        Box(item.gameObject, new Vector3(0.6f, 0.6f, 0.6f), true);
        item.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        item.grabbable = true;
        item.grabbableBy = Game.FACTIONS.GOOD;
    }

    static SceneTrigger Trigger(string name, Vector3 position, Vector3 size, SceneManager scene, bool enable)
    {
        GameObject go = Go(name, position);
        go.AddComponent<MeshRenderer>();
        Box(go, size, true);
        SceneTrigger trigger = go.AddComponent<SceneTrigger>();
        trigger.currentScene = scene;
        trigger.enable = enable;
        // Every list starts empty so callers can Add to any of them at once. enable is the
        // trigger's starting state, true here only for firstWave and bossTrigger.
        trigger.enemies = new List<Character>();
        trigger.triggersToEnable = new List<SceneTrigger>();
        trigger.triggersToDisable = new List<SceneTrigger>();
        trigger.objsToEnable = new List<GameObject>();
        trigger.objsToDisable = new List<GameObject>();
        trigger.animations = new List<Animation>();
        return trigger;
    }

    static PlayerSelectionButton SelectionButton(string name, Vector3 position, Transform parent, bool selected)
    {
        PlayerSelectionButton button = Go(name, position, parent).AddComponent<PlayerSelectionButton>();
        button.selected = selected;
        // Text and shadow share the button's position, and the arrows stand one unit above and
        // below it.
        button.text = Text(name + " text", position, button.transform);
        button.textShadow = Text(name + " shadow", position, button.transform);
        button.arrowUp = Picture(name + " arrowUp", position + Vector3.up, button.transform);
        button.arrowDown = Picture(name + " arrowDown", position - Vector3.up, button.transform);
        button.icon = Picture(name + " icon", position, button.transform);
        button.arrowOff = Art("arrowOff");
        button.arrowOn = Art("arrowOn");
        button.arrowSelected = Art("arrowSelected");
        button.keyb1 = Art("keyb1");
        button.keyb2 = Art("keyb2");
        button.gamepad1 = Art("gamepad1");
        button.gamepad2 = Art("gamepad2");
        button.cpu = Art("cpu");
        return button;
    }

    static void DialogueView()
    {
        Dialogueview view = Go("GUIdialogue", Vector3.zero).AddComponent<Dialogueview>();
        view.dialogueGUI = Go("bubbles", Vector3.zero, view.transform);
        // Three bubbles sit under one dialogueGUI parent, each with a balloon MeshRenderer and an
        // empty text mesh.
        view.bubbles = new GameObject[3];
        for (int i = 0; i < view.bubbles.Length; i++)
        {
            view.bubbles[i] = Go("bubble" + (i + 1), Vector3.zero, view.dialogueGUI.transform);
            Go("balloon", Vector3.zero, view.bubbles[i].transform).AddComponent<MeshRenderer>();
            Text("bubble" + (i + 1) + " text", Vector3.zero, view.bubbles[i].transform);
        }
    }

    static GameObject PauseMenu(Transform gui)
    {
        PauseMenu menu = Go("pauseMenu", gui.position, gui).AddComponent<PauseMenu>();
        menu.resumeSprite = Picture("resume", gui.position, menu.transform);
        menu.menuSprite = Picture("menu", gui.position, menu.transform);
        Text("pause title", gui.position, menu.transform, "PAUSE");
        // The menu is deactivated once built, so it starts hidden.
        menu.gameObject.SetActive(false);
        return menu.gameObject;
    }

    static void PlayerStats(string name, Character character, Transform gui, Vector3 position)
    {
        GUIGame_PlayerStats stats = Go(name, position, gui).AddComponent<GUIGame_PlayerStats>();
        stats.character = character;
        // The name text stands at the panel's position, the input text one unit below and the
        // health bar one unit above. The bar's visible contents start inactive.
        stats.name = Text(name + " name", position, stats.transform);
        stats.currentInput = Text(name + " input", position - Vector3.up, stats.transform);
        stats.healthBar = Go(name + " health", position + Vector3.up, stats.transform).AddComponent<HealthBarUI>();
        stats.healthBar.visibleContents = Go(name + " health contents", position + Vector3.up, stats.healthBar.transform, false);
        stats.healthBar.bar = Picture(name + " health bar", position + Vector3.up, stats.healthBar.visibleContents.transform).transform;
    }

    // The twelve groups of hints: each device's keys to move, to fight and to heal
    static void Tutorial()
    {
        GUITutorial tutorial = Go("GUITutorial", Vector3.zero).AddComponent<GUITutorial>();
        // Worked: d = 1 gives Move_Keyb2 with arrows: move, Combat_Keyb2 with I: attack, P: parry,
        // and Heal_Keyb2 with walk onto food, I: eat. Four devices times three groups make twelve.
        string[,] keys = { { "Keyb1", "W A S D", "R", "Y" }, { "Keyb2", "arrows", "I", "P" }, { "GamePad1", "left stick", "X", "B" }, { "GamePad2", "left stick", "X", "B" } };
        for (int d = 0; d < 4; d++)
        {
            string device = keys[d, 0], move = keys[d, 1], attack = keys[d, 2], parry = keys[d, 3];
            TutorialGroup(tutorial, "Move_" + device, move + ": move", move);
            TutorialGroup(tutorial, "Combat_" + device, attack + ": attack, " + parry + ": parry", attack);
            TutorialGroup(tutorial, "Heal_" + device, "walk onto food, " + attack + ": eat", attack);
        }
    }

    static void TutorialGroup(GUITutorial tutorial, string name, string hint, string key)
    {
        GUITutorialGroup group = Go(name, Vector3.zero, tutorial.transform).AddComponent<GUITutorialGroup>();
        Text(name + " hint", Vector3.zero, group.transform, hint);
        GUITutorialButton button = Picture(Go(name + " button", Vector3.zero, group.transform), "button_up").gameObject.AddComponent<GUITutorialButton>();
        button.spriteAnimator = button.gameObject.AddComponent<SpriteAnimator>();
        // press alternates button_up and button_down at 2 frames a second.
        button.spriteAnimator.animations.Add(new SpriteAnimation { name = "press", framesPerSecond = 2, frames = new[] { Art("button_up"), Art("button_down") } });
        button.keyText = Text(name + " key", Vector3.zero, button.transform);
        button.keyString = key;
        // Every group starts inactive.
        group.gameObject.SetActive(false);
        // Reflection stores the group in GUITutorial's public field named exactly like the group,
        // such as Combat_GamePad1. If no field has that name, GetField returns null and SetValue
        // throws NullReferenceException.
        typeof(GUITutorial).GetField(name).SetValue(tutorial, group);
    }

    // ---------------------------------------------------------------- helpers

    static GameObject Go(string name, Vector3 position, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set first and position is in world space, so callers give world
        // coordinates. A child placed at its parent's own position ends at local zero, and
        // SetActive comes last.
        go.transform.parent = parent;
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    static Sprite Art(string name)
    {
        // Each call makes a new blank 20 by 20 texture. The pivot (0.5, 0) is bottom centre, so
        // the art stands on its position.
        Sprite sprite = Sprite.Create(new Texture2D(20, 20), new Rect(0, 0, 20, 20), new Vector2(0.5f, 0));
        sprite.name = name;
        return sprite;
    }

    static SpriteRenderer Picture(GameObject go, string art)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(art);
        return renderer;
    }

    static SpriteRenderer Picture(string name, Vector3 position, Transform parent = null, bool active = true)
    {
        return Picture(Go(name, position, parent, active), name);
    }

    static SpriteAnimation Animation(string name, int frames, string messageOnEnd = "")
    {
        // Frames are named after the animation plus their index, for example Walk0 to Walk3 for
        // four frames; messageOnEnd defaults to empty.
        var animation = new SpriteAnimation { name = name, messageOnEnd = messageOnEnd, frames = new Sprite[frames] };
        for (int i = 0; i < frames; i++)
            animation.frames[i] = Art(name + i);
        return animation;
    }

    static TextMesh Text(string name, Vector3 position, Transform parent, string text = "")
    {
        TextMesh mesh = Go(name, position, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static Collider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Camera Camera(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = Go(name, position, parent);
        // The tag defaults to Untagged, so only cameras given MainCamera carry that tag.
        go.tag = tag;
        return go.AddComponent<Camera>();
    }
}
