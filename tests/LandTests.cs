/*
 * Drives the Land scene through simulated input and a frame host, then checks positions,
 * components and HUD values. Each test reloads the scene through Play.Load, which resets the input
 * and seeds the dice, so no test sees state left by another. Walk and Press hold an input and then
 * advance simulated time, so the seconds passed to them decide how far the hero moves or how long
 * an effect runs before the asserts read it. The later tests call the weapon, flock, probe and
 * route-simulator methods directly to pin the rules the H jobs rest on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The land scene's jobs H1-H11, driven by the player's input, then the rules they rest on.</summary>
public class LandTests
{
    /// <summary>
    /// Found by name on each access, so after every Play.Load it points at the new scene's hero
    /// rather than a destroyed one.
    /// </summary>
    static GameObject Hero => GameObject.Find("Player");
    static Player P => Hero.GetComponent<Player>();
    static Vector3 Pos(string name) => GameObject.Find(name).transform.position;
    static T Of<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Counts the host's screen lines that begin with the name followed by " (", so each spawned
    /// "bala" object is counted once, and a name that only begins with "bala" and goes on with
    /// other letters is not.
    /// </summary>
    static int OnScreen(string name) => Host.Screen().Split('\n').Count(l => l.StartsWith(name + " ("));

    /// <summary>
    /// The axes are set back to zero afterwards, or any later Host.Run would keep the hero walking
    /// and shift every position the next assert reads.
    /// </summary>
    static void Walk(float x, float y, double seconds)
    {
        Input.SetAxis("Horizontal", x);
        Input.SetAxis("Vertical", y);
        Host.Run(seconds);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }

    /// <summary>
    /// The default 0.1 s lets the press take effect before the caller asserts on it.
    /// </summary>
    static void Press(string button, double then = 0.1)
    {
        Input.Press(button);
        Host.Run(then);
    }

    /// <summary>
    /// From a fresh scene, Fire2 turns the sword into the pistol (H3) and Reload loads it, so the
    /// shared pool shows 14 (H4).
    /// </summary>
    static void LoadPistol()
    {
        Play.Load("Land");
        Press("Fire2");
        Press("Reload");
    }

    [Fact]
    public void H1_axes_walk_the_hero_and_the_camera_follows_inside_its_room()
    {
        Play.Load("Land");
        // 1.5 s to the right ends near x 15. The second walk below covers about 4 units in 0.66 s,
        // roughly 6 a second, which puts the start near x 6.
        Walk(1, 0, 1.5);
        Assert.InRange(Hero.transform.position.x, 14.9f, 15.1f);
        Assert.Equal(1, Of<Animator>("Player").GetFloat("moveX"));
        // The camera stops between 9.5 and 10, short of the hero at 15, because it stays inside
        // its room.
        Assert.InRange(Pos("Main Camera").x, 9.5f, 10f);

        // Both axes move about 6 units a second (x falls by 4 and y rises by 3.8 in 0.66 s), so
        // the diagonal is not scaled down.
        Walk(-1, 1, 0.66);
        Assert.InRange(Hero.transform.position.x, 10.9f, 11.1f);
        Assert.InRange(Hero.transform.position.y, 3.7f, 3.9f);
        Assert.Equal(-1, Of<Animator>("Player").GetFloat("moveX"));
    }

    [Fact]
    public void H2_a_door_moves_the_camera_to_the_next_room_and_nudges_the_hero_on()
    {
        Play.Load("Land");
        // At about 6 a second from near x 6, 2.2 s alone would reach about 19; the range near 24
        // holds only because the door pushes the hero on.
        Walk(1, 0, 2.2);
        Assert.InRange(Hero.transform.position.x, 23.5f, 24.5f);
        // The extra second lets the camera finish its move to the next room.
        Host.Run(1);
        Assert.InRange(Pos("Main Camera").x, 28.5f, 29f);

        // A plain 1 s walk back from about 24 would stop near 18; landing near 12 again relies on
        // the door's push.
        Walk(-1, 0, 1);
        Assert.InRange(Hero.transform.position.x, 11.5f, 12.5f);
        Host.Run(1);
        Assert.InRange(Pos("Main Camera").x, 9.5f, 10.1f);
    }

    [Fact]
    public void H3_Fire2_cycles_sword_pistol_blunderbuss_and_the_hud_follows()
    {
        Play.Load("Land");
        // One short run lets the scene set up its HUD before the first read.
        Host.Run(0.1);
        Assert.Equal("espada", P.weaponHUD.sprite.name);
        Assert.False(P.municaoHUD.activeSelf);
        foreach (string icon in new[] { "pistola", "bacamarte" })
        {
            Press("Fire2");
            Assert.Equal(icon, P.weaponHUD.sprite.name);
            Assert.True(P.loadedStateImage.activeSelf);
            // Both guns show the same 15, a single shared pool that H4 draws from.
            Assert.Equal("15", P.qntBulletText.text);
        }
        Press("Fire2");
        Assert.Equal("espada", P.weaponHUD.sprite.name);
        // Back on the sword, the loaded image and the ammo HUD are both hidden.
        Assert.False(P.loadedStateImage.activeSelf);
        Assert.False(P.municaoHUD.activeSelf);
    }

    [Fact]
    public void H4_Reload_loads_each_gun_from_the_pool_and_a_loaded_gun_keeps_it()
    {
        LoadPistol();
        // Loading the pistol takes one from the pool: 15 - 1 = 14, and the image that was up while
        // unloaded goes away.
        Assert.Equal("14", P.qntBulletText.text);
        Assert.False(P.loadedStateImage.activeSelf);
        // A second Reload on the loaded pistol takes nothing, so the count stays at 14.
        Press("Reload");
        Assert.Equal("14", P.qntBulletText.text);
        Press("Fire2");
        Press("Reload");
        // The blunderbuss takes five: 14 - 5 = 9.
        Assert.Equal("9", P.qntBulletText.text);
        // Two more Fire2 presses go through the sword and back to the pistol, which shows the ammo
        // HUD again.
        Press("Fire2");
        Press("Fire2");
        Assert.True(P.municaoHUD.activeSelf);
    }

    [Fact]
    public void H5_the_pistol_fires_one_bullet_that_hurts_and_vanishes_the_blunderbuss_five()
    {
        LoadPistol();
        // A short walk right, then a one-frame press down, leaves the hero facing Skeleton 2.
        Walk(1, 0, 0.2);
        Walk(0, -1, 0.02);
        Press("Fire1");
        Assert.Equal(1, OnScreen("bala"));
        // Of finds the first object named "bala", so this reads the damage of that pistol bullet.
        Assert.Equal(50, Of<Bullet>("bala").damage);
        Host.Run(0.5);
        // One bullet hits for 50, and Skeleton 2 is left at 50.
        Assert.Equal(50, Of<Skeleton>("Skeleton 2").hp);
        Assert.True(Pos("Skeleton 2").y < -23);
        // The bullet is gone once it has hit.
        Assert.Equal(0, OnScreen("bala"));

        Press("Fire2");
        Press("Reload");
        // 0.12 s gives the blunderbuss time to put all five of its bullets on screen, each doing
        // 25.
        Press("Fire1", 0.12);
        Assert.Equal(5, OnScreen("bala"));
        Assert.Equal(25, Of<Bullet>("bala").damage);
    }

    [Fact]
    public void H6_a_slash_hits_the_enemy_at_the_hitbox_for_50()
    {
        Play.Load("Land");
        Host.Run(0.1);
        // Standing 1.5 above Skeleton 2 puts it inside the slash's hitbox.
        Hero.transform.position = Pos("Skeleton 2") + new Vector3(0, 1.5f);
        Press("Fire1");
        Assert.Equal(50, Of<Skeleton>("Skeleton 2").hp);
        // After the slash the sword's collider is switched off again, so it cannot hit outside a
        // slash.
        Assert.False(Of<Sword>("Sword").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void H7_enemy_contact_lowers_hp_with_knockback_until_the_hero_dies()
    {
        Play.Load("Land");
        Walk(0, -1, 0.5);
        // Steps one frame at a time until the first hit lowers hp. The 1000-frame cap keeps the
        // test from hanging if no enemy arrives.
        for (int i = 0; i < 1000 && P.hp == 100; i++) Host.Frame();
        Vector3 hit = Hero.transform.position;
        Host.Run(0.1);
        // One contact costs 10 hp: 100 - 10 = 90.
        Assert.Equal("Hp: 90", P.hpText.text);
        // The knockback moves the hero more than 0.3 within 0.1 s of the hit.
        Assert.True(Vector3.Distance(hit, Hero.transform.position) > 0.3f);

        // 15 s of repeated contact drives hp to zero or below.
        Host.Run(15);
        Assert.True(P.hp <= 0);
        // The label shows the actual hp, even when it is below zero.
        Assert.Equal("Hp: " + P.hp, P.hpText.text);
        Assert.Equal(PlayerState.dead, P.currentState);
        Assert.False(Hero.GetComponent<BoxCollider2D>().enabled);
        // Once the hero is dead, neither skeleton stays in its attack state.
        Assert.NotEqual(EnemyState.attack, Of<Skeleton>("Skeleton 1").currentState);
        Assert.NotEqual(EnemyState.attack, Of<Skeleton>("Skeleton 2").currentState);
    }

    [Fact]
    public void H8_skeletons_search_then_chase_in_a_flock_and_die_shot()
    {
        Play.Load("Land");
        Skeleton skeleton = Of<Skeleton>("Skeleton 2");
        Host.Run(0.1);
        Assert.Equal(EnemyState.idle, skeleton.currentState);
        // After 2.4 s the skeleton has set a search target, and its quick probe has moved more
        // than 1 away from it.
        Host.Run(2.4);
        Assert.NotEqual(Vector2.zero, skeleton.GetPsychoTarget());
        Assert.True(Vector3.Distance(skeleton.quick.transform.position, Pos("Skeleton 2")) > 1);

        // Fire2 and Reload load the pistol before the hero walks down into the skeletons' reach.
        Press("Fire2");
        Press("Reload");
        Walk(0, -1, 0.5);
        Host.Run(2);
        Assert.Equal(EnemyState.attack, skeleton.currentState);
        Assert.True(Pos("Skeleton 2").y > -20);
        // The flock ranks its members: the nearer runs at 5, the farther at 3.
        Assert.Equal(new[] { 3f, 5f }, new[] { skeleton.movemantSpeed, Of<Skeleton>("Skeleton 1").movemantSpeed }.OrderBy(v => v));

        // Reloads and fires up to 20 times, 0.6 s apart, until the skeleton's hp runs out. The cap
        // ends the loop if shots keep missing.
        for (int i = 0; i < 20 && skeleton.hp > 0; i++)
        {
            Press("Reload");
            Press("Fire1", 0.6);
        }
        Host.Run(0.1);
        // A dying skeleton turns off both its own capsule and its collision child's box.
        Assert.Equal(EnemyState.dying, skeleton.currentState);
        Assert.False(skeleton.GetComponent<CapsuleCollider2D>().enabled);
        Assert.False(skeleton.collision.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void H9_the_cactus_wanders_chases_backs_off_shoots_spikes_and_dies_shot()
    {
        LoadPistol();
        // Walks 3.5 s right toward the cactus, with the pistol already loaded.
        Walk(1, 0, 3.5);
        Cactus cactus = Of<Cactus>("Cactus");
        // The cactus has come left of x 59 toward the hero.
        Assert.True(Pos("Cactus").x < 59);
        // Two pistol shots with a reload between them bring the cactus's hp to zero or below.
        Press("Fire1", 0.6);
        Press("Reload");
        Press("Fire1", 0.6);
        Assert.True(cactus.hp <= 0);
        Assert.Equal(EnemyState.dying, cactus.currentState);
        // Dying hides the cactus's sorter and turns off its collider.
        Assert.False(cactus.sorter.activeSelf);
        Assert.False(cactus.GetComponent<CircleCollider2D>().enabled);

        Play.Load("Land");
        // 10 s alone gives the cactus time to wander off its start at (60, 0).
        Host.Run(10);
        Assert.NotEqual(new Vector3(60, 0), Pos("Cactus"));
        Walk(1, 0, 3.5);
        // With the hero placed 3 away, within 0.2 s the cactus backs off to more than 3.5.
        Hero.transform.position = Pos("Cactus") + new Vector3(-3, 0);
        Host.Run(0.2);
        Assert.True(Pos("Cactus").x - Hero.transform.position.x > 3.5f);
        Hero.transform.position = Pos("Cactus") + new Vector3(-12, 0);
        // From 12 away, steps frames until a spike ("espinho") appears, capped at 500, then gives
        // it 0.3 s to reach the hero.
        for (int i = 0; i < 500 && OnScreen("espinho") == 0; i++) Host.Frame();
        Host.Run(0.3);
        Assert.True(P.hp <= 50);
    }

    [Fact]
    public void H10_sprites_sort_by_y_against_obstacles_and_bullets_by_direction()
    {
        LoadPistol();
        Walk(1, 0, 0.5);
        // 0.28 s up leaves the hero on the "Up" layer, and 0.12 s more moves it past the
        // obstacle's y onto "Back".
        Walk(0, 1, 0.28);
        Assert.Equal("Up", Of<SpriteRenderer>("Player").sortingLayerName);
        Walk(0, 1, 0.12);
        Assert.Equal("Back", Of<SpriteRenderer>("Player").sortingLayerName);

        // A one-frame press right turns the hero, and a bullet fired that way is drawn on the
        // "Back" layer.
        Walk(1, 0, 0.02);
        Press("Fire1");
        Assert.Equal("Back", Of<SpriteRenderer>("bala").sortingLayerName);
    }

    [Fact]
    public void H11_Interact_after_touching_the_sign_toggles_its_dialogue()
    {
        Play.Load("Land");
        OpenSendDialogueBox sign = Of<OpenSendDialogueBox>("Sign");
        // The walk left and then up brings the hero into contact with the sign, which Interact
        // needs.
        Walk(-1, 0, 0.4);
        Walk(0, 1, 0.2);
        Press("Interact");
        Assert.True(sign.dialogueBox.activeSelf);
        Assert.Equal(sign.textToSend, Of<UnityEngine.UI.Text>("Dialogue text").text);
        // A second Interact closes the box again.
        Press("Interact");
        Assert.False(sign.dialogueBox.activeSelf);
        // After walking off the sign, Interact no longer opens it.
        Walk(1, 0, 0.3);
        Press("Interact");
        Assert.False(sign.dialogueBox.activeSelf);
    }

    [Fact]
    public void Reload_returns_what_is_left_of_the_pool_and_loads_no_more_than_it_holds()
    {
        var gun = new Weapon();
        // This type takes 5 from the pool: Reload(12) returns 12 - 5 = 7, and Reload(7) on the now
        // loaded gun returns all 7.
        gun.WhatType(2);
        Assert.Equal(7, gun.Reload(12));
        Assert.Equal(7, gun.Reload(7));
        gun = new Weapon();
        gun.WhatType(2);
        // A pool of 3 is less than 5, yet the gun still counts as loaded and returns 0.
        Assert.Equal(0, gun.Reload(3));
        Assert.True(gun.loaded);
        gun = new Weapon();
        gun.WhatType(2);
        // An empty pool leaves the gun unloaded.
        Assert.Equal(0, gun.Reload(0));
        Assert.False(gun.loaded);
    }

    [Fact]
    public void An_empty_gun_fires_nothing()
    {
        Play.Load("Land");
        // Fire2 picks the pistol without loading it, so Fire1 puts nothing on screen.
        Press("Fire2");
        Press("Fire1", 0.6);
        Assert.Equal(0, OnScreen("bala"));
        Press("Reload");
        Press("Fire1", 0.6);
        // The second Fire1 finds the pistol empty again, so the one bullet is the first shot's,
        // and the unloaded image is back.
        Press("Fire1");
        Assert.Equal(1, OnScreen("bala"));
        Assert.True(P.loadedStateImage.activeSelf);
    }

    [Fact]
    public void The_flock_takes_the_mean_of_its_members_and_ranks_three_by_distance()
    {
        Play.Load("Land");
        // A clone of Skeleton 1 at (0, -25) makes three members in the flock, with the hero placed
        // at (-3, 0).
        Skeleton third = Object.Instantiate(GameObject.Find("Skeleton 1"), new Vector3(0, -25), Quaternion.identity).GetComponent<Skeleton>();
        Hero.transform.position = new Vector3(-3, 0);
        Host.Run(2.5);
        SkeletonIA flock = third.skeletonLayerSorter.GetComponent<SkeletonIA>();
        Skeleton[] all = { third, Of<Skeleton>("Skeleton 1"), Of<Skeleton>("Skeleton 2") };
        // Aligment is the mean of the three members' search targets: their sum divided by 3.
        Assert.Equal(all.Aggregate(Vector2.zero, (sum, s) => sum + s.GetPsychoTarget()) / 3, (Vector2)flock.Aligment());
        Assert.Equal(third.transform.position, flock.Separation());
        // Ranking three members gives 3.
        Assert.Equal(3, flock.AdjustVel());
    }

    [Fact]
    public void A_search_probe_stops_back_home_at_its_point_or_on_the_hero()
    {
        Play.Load("Land");
        Skeleton skeleton = Of<Skeleton>("Skeleton 1");
        // With the skeleton disabled, only the probe moves.
        skeleton.enabled = false;
        var probe = skeleton.quick.GetComponent<QuickVerify>();
        Vector3 at = skeleton.transform.position;
        Host.Run(0.1);
        // The probe, sent toward a point 3 down-left, is back home on the skeleton within 1 s and
        // sets superCanGo.
        probe.Settings(20, new Vector2(-1, -1), at + new Vector3(-3, -3));
        Host.Run(1);
        Assert.Equal(at, probe.transform.position);
        Assert.True(probe.superCanGo);
        // The hero stands at +2,+2, on the way to the point at +5,+5, so the probe stops on the
        // hero and returns home.
        Hero.transform.position = at + new Vector3(2, 2);
        probe.Settings(20, new Vector2(1, 1), at + new Vector3(5, 5));
        Host.Run(1);
        Assert.Equal(at, probe.transform.position);
    }

    [Fact]
    public void The_route_simulator_detours_when_both_probes_come_back_equal()
    {
        Play.Load("Land");
        Skeleton skeleton = Of<Skeleton>("Skeleton 1");
        skeleton.enabled = false;
        // Puts an 8-wide wall 3 above and a 2-high post 3 to the left, so the probes toward the
        // up-left goal come back equal and the simulator has to detour.
        Vector3 at = skeleton.transform.position = new Vector3(8, -8);
        foreach (var (x, y, w, h) in new[] { (0f, 3f, 8f, 1f), (-3f, 0f, 1f, 2f) })
            Object.Instantiate(GameObject.Find("Rock 1"), at + new Vector3(x, y), Quaternion.identity).GetComponent<BoxCollider2D>().size = new Vector2(w, h);
        var route = skeleton.routeSimulator.GetComponent<SkeletonCollider>();
        Host.Run(0.1);
        route.SetObjective(at + new Vector3(-10, 10));
        route.SimulatingRoute();
        // Steps frames until the goal is found, capped at 200 frames.
        for (int i = 0; i < 200 && !route.objectiveFound; i++) Host.Frame();
        Assert.True(route.objectiveFound);
    }

    [Fact]
    public void A_second_shot_while_the_blunderbuss_fires_adds_no_burst()
    {
        LoadPistol();
        Press("Fire2");
        Press("Reload");
        var gun = Hero.GetComponent<Weapon>();
        // Two Shoot calls one frame apart while the blunderbuss is still firing. The count of 5
        // shows that the second call starts no burst.
        gun.Shoot(Vector3.right, P.bulletPrefab, Hero.transform, "Player");
        Host.Frame();
        gun.Shoot(Vector3.right, P.bulletPrefab, Hero.transform, "Player");
        Host.Run(0.2);
        Assert.Equal(5, OnScreen("bala"));
    }

    [Fact]
    public void The_route_simulator_gives_up_when_boxed_in()
    {
        Play.Load("Land");
        Skeleton skeleton = Of<Skeleton>("Skeleton 1");
        Vector3 at = skeleton.transform.position;
        GameObject rock = GameObject.Find("Rock 1");
        // Four rocks close a box around the skeleton, leaving the goal 12 above out of reach.
        foreach (var (x, y, w, h) in new[] { (0f, 3f, 8f, 1f), (0f, -3f, 8f, 1f), (-3f, 0f, 1f, 8f), (3f, 0f, 1f, 8f) })
            Object.Instantiate(rock, at + new Vector3(x, y), Quaternion.identity).GetComponent<BoxCollider2D>().size = new Vector2(w, h);
        Object.Destroy(rock);
        skeleton.enabled = false;
        var route = skeleton.routeSimulator.GetComponent<SkeletonCollider>();
        Host.Run(0.1);
        route.SetObjective(at + new Vector3(0, 12));
        route.SimulatingRoute();
        // Steps frames until the simulator sets its exception, capped at 1000 frames.
        for (int i = 0; i < 1000 && route.exception == null; i++) Host.Frame();
        Assert.Equal("error route not found", route.exception);
        // Having given up, the simulator returns to the skeleton and clears its sub-goals.
        Assert.Equal(skeleton.transform.position, route.transform.position);
        Assert.Empty(route.subObjectiveToFind);
    }
}
