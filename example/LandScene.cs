// The land scene, as its Unity scene would hold it: the hero, skeletons and cacti (jobs H1-H11).
// Room 1 (x < 19.35) holds the hero, the sign, the rocks and two skeletons to the south; room 2 the cactus.
// Helper objects of an enemy (sorters, hitboxes, route ghosts) are tagged "Cool", so shots and sorters
// pass them by. The hero's box, the skeletons' capsules and the cactus's circle are solid; every other
// collider is a trigger, as the scripts that meet them listen for OnTrigger messages only.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the land scene in code: Program registers Build under Name, and Host.Load runs it while a
/// build is under way. Only after Build returns does Host.Load send Awake, and only to components
/// that are active by then, so every field set here is in place before any script wakes.
/// </summary>
public static class LandScene
{
    /// <summary>
    /// This is the key that Program registers Build under, and the name that the menu's button
    /// shows and loads.
    /// </summary>
    public const string Name = "Land";
    /// <summary>
    /// These are camera bounds as min and max corners: room 1 spans x -10 to 10 and y -20 to 5.
    /// Each door is handed the box of the room it leads into.
    /// </summary>
    static readonly Vector2 room1Min = new Vector2(-10, -20), room1Max = new Vector2(10, 5);
    static readonly Vector2 room2Min = new Vector2(29, -5), room2Max = new Vector2(60, 5);

    public static void Build()
    {
        var cam = Obj("Main Camera", 0, 0).AddComponent<Camera>();
        cam.smothie = 0.1f;
        // The camera starts clamped to room 1, where the hero stands.
        cam.minPosition = room1Min;
        cam.maxPosition = room1Max;
        // Walking right meets the first door and lands past the second; walking left the other way round.
        Door("Door to room 2", 19, room2Min, room2Max);
        // The two door boxes are each 0.2 wide, so they span x 18.9-19.1 and 19.6-19.8. Halfway
        // between them, at 19.35, lies the room border.
        Door("Door to room 1", 19.7f, room1Min, room1Max);

        Hero();
        // The two skeletons stand 4 units apart, so their 8 x 8 sorter boxes (x -6 to 2 and -2 to
        // 6) overlap.
        Skeleton("Skeleton 1", -2, -22);
        Skeleton("Skeleton 2", 2, -22);
        // Rock 1's 2 x 1 box spans x -2 to 0 at y -19, between the hero at the origin and the
        // skeletons at y -22.
        Rock("Rock 1", -1, -19, 2);
        Rock("Rock 2", 5, 3, 2);
        // The cactus stands at x 60, on room 2's right edge.
        Cactus(60, 0);

        var sign = Obj("Sign", -4, 2);
        Sprite(sign, "placa");
        // The sign's box is a trigger, so the dialogue script on it hears the hero through
        // OnTrigger messages.
        Box(sign, 1, 1, true);
        var box = Obj("Dialogue box", 0, -4);
        box.AddComponent<Image>().sprite = new Sprite("caixa de dialogo");
        var dialogue = sign.AddComponent<OpenSendDialogueBox>();
        dialogue.dialogueBox = box;
        // The text label is created as a child of the box, at the box's position, and starts
        // empty.
        dialogue.text = Label("Dialogue text", "", box);
        dialogue.textToSend = "Skeletons to the south, a cactus to the east. Good luck!";
        // The box is switched off last, after its image and label exist. Host.Load then finds the
        // box and its child label inactive and wakes neither until something activates them.
        box.SetActive(false);
    }

    static void Hero()
    {
        var hero = Obj("Player", 0, 0, null, "Player");
        var player = hero.AddComponent<Player>();
        hero.AddComponent<Move>();
        var anim = hero.AddComponent<Animator>();
        hero.AddComponent<Weapon>();
        var hud = hero.AddComponent<PlayerHud>();
        hud.icone0 = new Sprite("espada");
        hud.icone1 = new Sprite("pistola");
        hud.icone2 = new Sprite("bacamarte");
        hud.icone3 = new Sprite("vazio");
        hero.AddComponent<KnockBack>();
        // The hero's sorter works on the hero itself.
        hero.AddComponent<LayerSorter>().objectChange = hero;
        hero.AddComponent<Rigidbody2D>();
        Box(hero, 1, 1, false);
        Sprite(hero, "heroi");

        // Player keeps the bullet prefab, which never runs in the scene itself.
        player.bulletPrefab = Projectile("bala");
        // The spawn point is a child of the hero, created at the hero's start.
        player.bulletPosition = Obj("Bullet spawn", 0, 0, hero);
        var sword = Obj("Sword", 0, 0, hero);
        sword.AddComponent<Sword>();
        sword.AddComponent<Damage>();
        sword.AddComponent<Move>();
        var blade = Box(sword, 2, 2, true);
        // The blade is off from the start, so the sword hurts nothing until the attacking clip's
        // event switches it on.
        blade.enabled = false;
        // The clips' events: the slash switches the blade's hitbox, the shots call PushTrigger.
        anim.AddEvent("attacking", blade);
        anim.AddEvent("shooting", "PushTrigger");
        anim.AddEvent("shooting1", "PushTrigger");

        // HUD pieces without a parent are placed at the origin.
        player.hpText = Label("Hp", "");
        player.weaponHUD = Obj("Weapon HUD", 0, 0).AddComponent<Image>();
        player.loadedStateImage = Obj("Reload indicator", 0, 0);
        player.loadedStateImage.AddComponent<Image>().sprite = new Sprite("recarregar");
        // The reload indicator and the ammo panel start hidden. Hiding the panel also hides its
        // child, the ammo label.
        player.loadedStateImage.SetActive(false);
        player.municaoHUD = Obj("Ammo HUD", 0, 0);
        player.municaoHUD.AddComponent<Image>().sprite = new Sprite("municao");
        player.qntBulletText = Label("Ammo", "", player.municaoHUD);
        player.municaoHUD.SetActive(false);
    }

    static void Skeleton(string name, float x, float y)
    {
        var s = Obj(name, x, y, null, "Enemy");
        var skeleton = s.AddComponent<Skeleton>();
        s.AddComponent<Move>();
        s.AddComponent<Animator>();
        Sprite(s, "esqueleto");
        s.AddComponent<KnockBack>();
        s.AddComponent<Rigidbody2D>();
        // The capsule is 0.8 x 1, raised 0.2, so it spans y -0.3 to 0.7 around the skeleton. The
        // trigger box below it is 0.8 x 0.4, lowered 0.5, so it spans y -0.7 to -0.3, just beneath
        // the capsule.
        var body = s.AddComponent<CapsuleCollider2D>();
        body.size = new Vector2(0.8f, 1);
        body.offset = new Vector2(0, 0.2f);
        Box(s, 0.8f, 0.4f, true).offset = new Vector2(0, -0.5f);
        skeleton.hp = 100;
        // Each skeleton's prefab field points at its own scene object.
        skeleton.prefab = s;

        // Each helper is a child created at the skeleton's x, y, so it starts on the skeleton and
        // is destroyed along with it.
        skeleton.quick = Obj(name + " quick probe", x, y, s, "Cool");
        var probe = skeleton.quick.AddComponent<QuickVerify>();
        skeleton.quick.AddComponent<Move>();
        Box(skeleton.quick, 0.5f, 0.5f, true);
        var sorter = Obj(name + " flock sorter", x, y, s, "Cool");
        skeleton.skeletonLayerSorter = sorter.AddComponent<LayerSorter>();
        skeleton.skeletonLayerSorter.objectChange = s;
        sorter.AddComponent<SkeletonIA>().skeleton = s;
        Box(sorter, 8, 8, true);
        // The skeleton's touch deals 10 damage.
        skeleton.collision = Hitbox(s, 10);
        skeleton.routeSimulator = Obj(name + " route simulator", x, y, s, "Cool");
        var route = skeleton.routeSimulator.AddComponent<SkeletonCollider>();
        skeleton.routeSimulator.AddComponent<Move>();
        Box(skeleton.routeSimulator, 0.8f, 0.8f, true);
        // The route simulator and the quick probe point at each other, through route.quick and
        // probe.master, and the simulator also holds the skeleton. All of these links are set
        // before Host.Load wakes anything.
        route.ske = skeleton;
        route.quick = skeleton.quick;
        probe.master = skeleton.routeSimulator;
    }

    static void Cactus(float x, float y)
    {
        var c = Obj("Cactus", x, y, null, "Enemy");
        var cactus = c.AddComponent<Cactus>();
        c.AddComponent<Move>();
        // The cactus's attacking clip calls ShootSpike through an animation event.
        c.AddComponent<Animator>().AddEvent("attacking", "ShootSpike");
        c.AddComponent<Weapon>();
        c.AddComponent<KnockBack>();
        c.AddComponent<Rigidbody2D>();
        // The circle collider keeps its default size and is solid.
        c.AddComponent<CircleCollider2D>();
        Sprite(c, "cacto");
        cactus.hp = 100;
        cactus.movemantSpeed = 5;
        cactus.prefab = c;
        // The spike prefab is built the same way as the bullet, only with its own sprite.
        cactus.spikePrefab = Projectile("espinho");
        cactus.sorter = Obj("Cactus sorter", x, y, c, "Cool");
        cactus.sorter.AddComponent<WalkingAndDetouring>().objectin = c;
        // The cactus's sorter box is 1.5 x 1.5.
        Box(cactus.sorter, 1.5f, 1.5f, true);
        cactus.collision = Hitbox(c, 10);
    }

    static void Rock(string name, float x, float y, float width)
    {
        // Rocks are tagged Obstaculo. Their boxes are triggers, 1 high and as wide as given.
        var rock = Obj(name, x, y, null, "Obstaculo");
        Sprite(rock, "pedra");
        Box(rock, width, 1, true);
    }

    static void Door(string name, float x, Vector2 min, Vector2 max)
    {
        var door = Obj(name, x, 0).AddComponent<Transferer>();
        door.minPosition = min;
        door.maxPosition = max;
        // The door is a 0.2 x 4 trigger strip, covering y -2 to 2 around it.
        Box(door.gameObject, 0.2f, 4, true);
    }

    // A bullet or spike: flies by Bullet and Move, hurts by Damage, kept out of the scene.
    static GameObject Projectile(string name)
    {
        // The object is marked as a prefab before its components are added. Host.Runs skips prefab
        // objects, and Host.Copy does not carry the flag over, so only copies come to life.
        var p = Host.Prefab(Obj(name, 0, 0, null, "Projetil"));
        p.AddComponent<Bullet>();
        p.AddComponent<Damage>();
        p.AddComponent<Move>();
        Sprite(p, name);
        Box(p, 0.2f, 0.2f, true);
        p.AddComponent<Rigidbody2D>();
        return p;
    }

    // An enemy's collision hitbox: hurts the hero it touches, pushing along the enemy's facing.
    static GameObject Hitbox(GameObject enemy, int damage)
    {
        // The hitbox is created at the enemy's position, as its child.
        var h = Obj(enemy.name + " hitbox", enemy.transform.position.x, enemy.transform.position.y, enemy, "Cool");
        h.AddComponent<Move>();
        h.AddComponent<Damage>().damage = damage;
        Box(h, 1, 1, true);
        return h;
    }

    /// <summary>
    /// Every object in this scene comes from here. The tag defaults to Untagged, and z stays 0.
    /// </summary>
    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static BoxCollider2D Box(GameObject o, float w, float h, bool trigger)
    {
        // The collider is returned so callers can set its offset or switch it off.
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    static void Sprite(GameObject o, string name) => o.AddComponent<SpriteRenderer>().sprite = new Sprite(name);

    static Text Label(string name, string text, GameObject parent = null)
    {
        // A label sits at its parent's position, or at the origin when it has no parent.
        Vector3 at = parent == null ? Vector3.zero : parent.transform.position;
        var label = Obj(name, at.x, at.y, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
