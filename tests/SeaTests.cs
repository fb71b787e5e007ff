/*
 * Drives the Sea scene as a player would: helm and buttons through Input, time through Host, and
 * HUD texts, particles, audio counts and the camera's animator state read back. Each test starts
 * from Load, which calls Play.Load and seeds the dice, and the seed picks the zones' weather (N10
 * uses 3). SailToIsland gives a fixed route into the island and its rock, used by N6, N9 and N11.
 * The last tests pin the rules behind the jobs: crew-dependent reload and repair times, sinking at
 * 100 water and the hold's limit of 10 per type.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The sea scene (jobs N1-N12), driven as a player would; then the rules they rest on.</summary>
public class SeaTests
{
    static void Load(int seed = 1) => Play.Load("Sea", seed);

    static GameObject Ship => GameObject.FindGameObjectWithTag("Player");
    static GameObject O(string name) => GameObject.Find(name);
    static string Text(string name) => O(name).GetComponent<Text>().text;
    static bool Playing(string name) => O(name).GetComponent<ParticleSystem>().isPlaying;
    static float Rate(string name) => O(name).GetComponent<ParticleSystem>().rate;
    static string Camera => O("Main Camera").GetComponent<Animator>().state;
    static int Played(GameObject o, AudioClip clip) => o.GetComponent<AudioSource>().Played(clip);
    /// <summary>
    /// Unlike the " (" match elsewhere, this counts each line that begins with "Bala de canhao".
    /// </summary>
    static int Balls => Host.Screen().Split('\n').Count(l => l.StartsWith("Bala de canhao"));

    // Helm to port for a quarter turn, then straight on west into the island and its rock.
    static void SailToIsland(double after)
    {
        // 9 s of port helm turns the ship a quarter turn, and then it runs straight for `after`
        // seconds.
        Input.SetAxis("Horizontal", -1);
        Host.Run(9);
        Input.SetAxis("Horizontal", 0);
        Host.Run(after);
    }

    static void Press(string button, double then)
    {
        Input.Press(button);
        Host.Run(then);
    }

    [Fact]
    public void N1_the_ship_sails_along_its_bow_the_helm_turns_it_and_the_wheel_drifts_back()
    {
        Load();
        // 2 s along the bow at the start moves it about 8 up, about 4 units a second.
        Host.Run(2);
        Assert.InRange(Ship.transform.position.y, 7.8, 8.1);
        Assert.InRange(Ship.transform.position.x, -0.2, 0.2);

        Input.SetAxis("Horizontal", 1);
        Host.Run(1);
        // 1 s of starboard helm turns the ship to about 350 degrees and puts the wheel at -50.
        Assert.InRange(Ship.transform.rotation.eulerAngles.z, 349.5, 350.5);
        Assert.Equal(-50, O("Timao").GetComponent<Rigidbody2D>().rotation, 0);

        Input.SetAxis("Horizontal", 0);
        float x = Ship.transform.position.x;
        Host.Run(1);
        // Heading 10 degrees off north at about 4 a second gives 4 × sin 10° ≈ 0.69 east in one
        // second.
        Assert.InRange(Ship.transform.position.x - x, 0.6, 0.8);
        Assert.InRange(O("Timao").GetComponent<Rigidbody2D>().rotation, -1, 1);
    }

    [Fact]
    public void N2_Fire3_loads_the_aimed_side_after_the_crew_wait_and_a_second_Fire3_meanwhile_is_ignored()
    {
        Load();
        // 1 s into the reload, Fire2 switches sides and a second Fire3 follows. The count only
        // drops between 3.9 and 4.1 s after the first press, taking 5 balls.
        Press("Fire3", 1);
        Input.Press("Fire2");
        Press("Fire3", 2.9);
        Assert.Equal("10", Text("Quantidade de Balas"));
        Host.Run(0.2);
        Assert.Equal("5", Text("Quantidade de Balas"));
        Assert.NotNull(O("Recarregar"));

        // 10 s later the count is still 5, so the second Fire3 started no load.
        Host.Run(10);
        Assert.Equal("5", Text("Quantidade de Balas"));
        Press("Fire2", 0.1);
        Assert.Null(O("Recarregar"));
    }

    [Fact]
    public void N3_Fire1_fires_the_loaded_side_broadside_into_the_target_with_smoke_sway_and_sound()
    {
        Load();
        GameObject alvo = O("Navio Alvo");
        AudioClip tiro = Ship.GetComponent<PlayerSystem>().audioTiro;
        // Fire1 with no side loaded puts no ball on screen and plays no shot.
        Press("Fire1", 0.5);
        Assert.Equal(0, Balls);
        Assert.Equal(0, Played(Ship, tiro));

        Press("Fire3", 4.1);
        Press("Fire1", 0.02);
        Assert.Equal(5, Balls);
        Assert.Equal(1, Played(Ship, tiro));
        Assert.True(Playing("Fumaca Direita"));
        Assert.Equal("balancar", Camera);

        Host.Run(1);
        Assert.Equal(0, Balls);
        // One second later the five balls are gone, and the target counts 10 holes.
        Assert.Equal(10, alvo.GetComponent<SystemVida>().furos);
    }

    // The hull's box doesn't turn with the ship, and PegarDesvio shifts each ball along world y:
    // heading east or west, both broadsides must still clear the ship's own hull. No enemy ship comes
    // near, and the hole counted starts once the ship heading west has entered the island (one hole).
    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void N3_both_broadsides_heading_east_or_west_leave_the_own_hull_whole(float helm)
    {
        Load();
        // Without the spawner no enemy ship comes, so any new hole could only be self-inflicted.
        UnityEngine.Object.Destroy(O("Spawn de Inimigos"));
        Input.SetAxis("Horizontal", helm);
        // Fire3 loads the first side during the 9 s turn, and the 3 s straight run settles the
        // heading before the hole count is taken.
        Press("Fire3", 9);
        Input.SetAxis("Horizontal", 0);
        Host.Run(3);
        SystemVida vida = Ship.GetComponent<SystemVida>();
        int furos = vida.furos;
        Press("Fire1", 0.1);
        Input.Press("Fire2");
        Press("Fire3", 4.1);
        // Adding one item of type atiravel after the second load gives the second broadside to
        // fire.
        Ship.GetComponent<InventarioBasico>().AddItem(ItemTipo.atiravel, 0);
        Press("Fire1", 1);
        // Two shot sounds show that both broadsides fired, and the hole count has not moved.
        Assert.Equal(2, Played(Ship, Ship.GetComponent<PlayerSystem>().audioTiro));
        Assert.Equal(furos, vida.furos);
    }

    [Fact]
    public void N4_Fire2_switches_the_aimed_side_and_the_reload_marker_follows()
    {
        Load();
        Press("Fire3", 4.1);
        // The aimed side is loaded, so no reload marker shows, while the other side is not.
        Assert.Null(O("Recarregar"));
        Press("Fire2", 0.1);
        Assert.NotNull(O("Recarregar"));
        Press("Fire1", 0.5);
        Assert.Equal(0, Balls);
        Press("Fire2", 0.1);
        Assert.Null(O("Recarregar"));
    }

    [Fact]
    public void N5_Y_cycles_the_ball_types_in_the_hold_and_Q_logs_the_first_code()
    {
        Load();
        Press("Fire3", 4.1);
        // Adding one chained ball: Y selects it and shows its 1, and Y again returns to the cannon
        // balls with 10 - 5 = 5 left.
        Ship.GetComponent<InventarioBasico>().AddItem(ItemTipo.atiravel, BalaEncadeada.BALA_CODIGO);
        Press("Y", 0.1);
        Assert.Equal("bala encadeada", O("Bala Selecionada").GetComponent<Image>().sprite.name);
        Assert.Equal("1", Text("Quantidade de Balas"));
        Press("Y", 0.1);
        Assert.Equal("bala de canhao", O("Bala Selecionada").GetComponent<Image>().sprite.name);
        Assert.Equal("5", Text("Quantidade de Balas"));

        // Q writes the first code to standard error, which Log captures.
        Assert.Equal("0", Log("Q").Split('\n')[0].Trim());

        // Both sides loaded empty the hold of balls: Y and Q find no type and keep the selection.
        Load();
        Press("Fire3", 4.1);
        Press("Fire2", 0.1);
        Press("Fire3", 4.1);
        // Loading both sides takes 5 + 5, emptying the hold of balls.
        Assert.Equal("0", Text("Quantidade de Balas"));
        Assert.DoesNotContain("Exception", Log("Y") + Log("Q"));
        Assert.Equal("bala de canhao", O("Bala Selecionada").GetComponent<Image>().sprite.name);
    }

    static string Log(string button)
    {
        // Standard error is swapped for a buffer during one press. The finally restores it even if
        // the press throws, so later tests' output is not lost.
        TextWriter err = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { Press(button, 0.02); }
        finally { Console.SetError(err); }
        return log.ToString();
    }

    [Fact]
    public void N6_the_island_holes_the_ship_water_rises_Jump_repairs_then_bails()
    {
        Load();
        SailToIsland(1.5);
        // SailToIsland puts one hole in the hull, and 5 s later the water stands at about 1.
        Assert.Equal("1", Text("Furos"));
        Host.Run(5);
        Slider agua = O("Agua").GetComponent<Slider>();
        Assert.InRange(agua.value, 0.8, 1.2);

        // The repair takes 3 s: one hole at 2.9 s and none at 3.1 s.
        Press("Jump", 2.9);
        Assert.Equal("1", Text("Furos"));
        Host.Run(0.2);
        Assert.Equal("0", Text("Furos"));

        SystemVida vida = Ship.GetComponent<SystemVida>();
        float water = vida.quantidadeAgua;
        // 15 more water, and 6.1 s of Jump bails it back to its earlier level, with the slider
        // showing the same value.
        vida.quantidadeAgua += 15;
        Press("Jump", 6.1);
        Assert.Equal(water, vida.quantidadeAgua, 3);
        Assert.Equal(water, agua.value, 3);
    }

    [Fact]
    public void N7_Cancel_toggles_the_inventory_panel_and_the_wind_label_shows_weak_wind_in_yellow()
    {
        Load();
        Host.Run(0.1);
        Assert.NotNull(O("Inventario"));
        // Each Cancel shows or hides the inventory panel.
        Press("Cancel", 0.1);
        Assert.Null(O("Inventario"));
        Press("Cancel", 0.1);
        Assert.NotNull(O("Inventario"));

        Text vento = O("Vento").GetComponent<Text>();
        // Play.Load sets weak wind, shown as "W" in yellow.
        Assert.Equal("W", vento.text);
        Assert.Equal(Color.yellow, vento.color);
    }

    [Fact]
    public void N8_the_day_darkens_to_night_with_dialogue_light_and_music_then_dawns_again()
    {
        Load();
        AudioClip noite = Ship.GetComponent<PlayerSystem>().audioMusicaNoite;
        // At 183.6 s the ambient red is 80/255 and the sailor's line starts, with no light yet.
        Host.Run(183.6);
        Assert.Equal(80, Mathf.RoundToInt(RenderSettings.ambientLight.r * 255));
        Assert.StartsWith("cap", Text("Texto"));
        Assert.Equal("marujo", O("Rosto").GetComponent<Image>().sprite.name);
        Assert.Null(O("Luz"));

        // The light is on by 204.6 s, and the night music plays once between 204.6 and 224.6 s.
        Host.Run(21);
        Assert.NotNull(O("Luz"));
        Assert.Equal(0, Played(Ship, noite));
        Host.Run(20);
        Assert.Equal(1, Played(Ship, noite));

        // Full dark (red 0) by 269.6 s, and full day with the light gone by 530.6 s.
        Host.Run(45);
        Assert.Equal(0, RenderSettings.ambientLight.r);
        Host.Run(261);
        Assert.Equal(1, RenderSettings.ambientLight.r);
        Assert.Null(O("Luz"));
    }

    [Fact]
    public void N9_the_camera_keeps_its_offset_pans_while_Reload_is_held_and_shakes_on_the_rock()
    {
        Load();
        SailToIsland(2);
        // The camera sits 10 back from the ship on z, and its animator is idle before the
        // collision.
        Assert.Equal(Ship.transform.position + new Vector3(0, 0, -10), O("Main Camera").transform.position);
        Assert.Equal("", Camera);
        Host.Run(1.5);
        Assert.Equal("colidir", Camera);

        // Holding Reload with the vertical axis up pans the camera about 20 above the ship, and
        // releasing snaps it back to the offset.
        Input.Hold("Reload");
        Input.SetAxis("Vertical", 1);
        Host.Run(1);
        Assert.InRange(O("Main Camera").transform.position.y - Ship.transform.position.y, 19, 21);
        Input.Release("Reload");
        Host.Run(0.1);
        Assert.Equal(Ship.transform.position + new Vector3(0, 0, -10), O("Main Camera").transform.position);
    }

    [Fact]
    public void N10_the_zones_roll_fog_and_the_storm_rains_and_thunders_until_the_ship_leaves()
    {
        // Seed 3 sets up fog first, which is gone by 5.5 s.
        Load(3);
        Host.Run(1);
        Assert.True(Playing("Nevoa"));
        Assert.False(Playing("Chuva"));
        Host.Run(4.5);
        Assert.False(Playing("Nevoa"));

        // By 10.5 s thunder plays and rain runs at 1001-1010, and by 21.3 s the thunder has
        // stopped and the rain is near 0.
        Host.Run(5);
        Assert.True(Playing("Trovao"));
        Assert.InRange(Rate("Chuva"), 1001, 1010);
        Host.Run(10.8);
        Assert.False(Playing("Trovao"));
        Assert.InRange(Rate("Chuva"), 0, 1);

        Host.Run(10);
        // By 31.3 s the wind label has turned red and the rain has stopped.
        Assert.Equal(Color.red, O("Vento").GetComponent<Text>().color);
        Assert.Equal(0, Rate("Chuva"));
    }

    // The target ship sails from the player's zone into the storm zone.
    [Fact]
    public void N10_another_ship_neither_clears_the_players_zone_nor_takes_its_place()
    {
        Load(3);
        Host.Run(1);
        // quadranteAtual is static, so another ship could overwrite it; this checks that it
        // doesn't.
        int zona = PlayerSystem.quadranteAtual;
        O("Navio Alvo").transform.position = new Vector3(0, 60);
        Host.Run(0.1);
        Assert.True(Playing("Nevoa"));
        Assert.Equal(zona, PlayerSystem.quadranteAtual);
    }

    [Fact]
    public void N11_entering_the_island_types_its_welcome_in_the_dialogue_box()
    {
        Load();
        SailToIsland(1.5);
        // The sign appears on arrival, its welcome is typed after 3 s, and it is gone 1.5 s later.
        Assert.NotNull(O("Letreiro"));
        Host.Run(3);
        Assert.Equal("Bem vindo a Ilha da Tartaruga", Text("Texto"));
        Host.Run(1.5);
        Assert.Null(O("Letreiro"));
    }

    [Fact]
    public void N12_entering_the_arena_starts_its_eight_lines_with_faces()
    {
        Load();
        // 6.5 s after Jump the first line shows with the sailor's face, and after another 34 s the
        // captain's.
        Press("Jump", 6.5);
        Assert.StartsWith("Ola capi", Text("Texto"));
        Assert.Equal("marujo", O("Rosto").GetComponent<Image>().sprite.name);
        Host.Run(34);
        Assert.StartsWith("hahaha", Text("Texto"));
        Assert.Equal("capitao", O("Rosto").GetComponent<Image>().sprite.name);
        Host.Run(17);
        Assert.Null(O("Letreiro"));
    }

    [Fact]
    public void Reload_waits_4_6_or_10_seconds_by_the_free_crew()
    {
        // With 0, 12 or 17 of the crew on repair, a load takes 4, 6 or 10 s. Each case checks just
        // before and just after its wait.
        foreach (var (busy, wait) in new[] { (0, 4.0), (12, 6.0), (17, 10.0) })
        {
            Load();
            Host.Run(0.1);
            Ship.GetComponent<TripulacaoSystem>().AlocarTripulantes(TripulacaoSystem.TRABALHO_CONSERTO, busy);
            Press("Fire3", wait - 0.1);
            Assert.Equal("10", Text("Quantidade de Balas"));
            Host.Run(0.2);
            Assert.Equal("5", Text("Quantidade de Balas"));
        }

        // With one crew free nothing loads, and Fire3 reloads once the crew is back.
        Load();
        Host.Run(0.1);
        TripulacaoSystem crew = Ship.GetComponent<TripulacaoSystem>();
        // With 19 on repair, Fire3 loads nothing; once they are released, another Fire3 loads in 4
        // s.
        crew.AlocarTripulantes(TripulacaoSystem.TRABALHO_CONSERTO, 19);
        Press("Fire3", 0.1);
        crew.DesalocarTripulantes(TripulacaoSystem.TRABALHO_CONSERTO);
        Press("Fire3", 4.1);
        Assert.Equal("5", Text("Quantidade de Balas"));
    }

    [Fact]
    public void Repair_fixes_4_holes_in_3_s_2_in_6_s_or_1_in_10_s_by_the_free_crew()
    {
        // With 0, 17 or 18 crew busy on the cannons, 3 s fixes 4 of 4 holes, 6 s fixes 2 of 4 and
        // 10 s fixes 1 of 8.
        foreach (var (holes, busy, left, wait) in new[] { (4, 0, 0, 3.0), (4, 17, 2, 6.0), (8, 18, 7, 10.0) })
        {
            Load();
            Host.Run(0.1);
            Ship.GetComponent<SystemVida>().furos = holes;
            Ship.GetComponent<TripulacaoSystem>().AlocarTripulantes(TripulacaoSystem.TRABALHO_CANHAO, busy);
            Press("Jump", wait - 0.1);
            Assert.Equal(holes.ToString(), Text("Furos"));
            Host.Run(0.2);
            Assert.Equal(left.ToString(), Text("Furos"));
        }
    }

    [Fact]
    public void A_ship_sinks_when_its_water_reaches_100()
    {
        Load();
        Host.Run(0.1);
        SystemVida vida = O("Navio Alvo").GetComponent<SystemVida>();
        // 99.9 water keeps the ship afloat, and 100 destroys it within 0.1 s.
        vida.quantidadeAgua = 99.9f;
        Host.Run(1);
        Assert.NotNull(O("Navio Alvo"));
        vida.quantidadeAgua = 100;
        Host.Run(0.1);
        Assert.Null(O("Navio Alvo"));
    }

    [Fact]
    public void The_hold_caps_each_item_type_at_10()
    {
        Load();
        Host.Run(0.1);
        InventarioBasico hold = Ship.GetComponent<InventarioBasico>();
        // The hold starts with 40 items, at the cap of 10 for each type, so each AddItem is
        // refused.
        Assert.Equal(40, hold.itens.Count);
        foreach (ItemTipo tipo in Enum.GetValues(typeof(ItemTipo)))
        {
            Assert.Equal(10, hold.Quantidade(tipo));
            Assert.False(hold.AddItem(tipo, 9));
        }
        // Deleting the MADEIRA_CODIGO item frees one place under conserto only, and the next add
        // fills it again.
        hold.DeletarItem(InventarioBasico.MADEIRA_CODIGO);
        Assert.False(hold.AddItem(ItemTipo.atiravel, 9));
        Assert.True(hold.AddItem(ItemTipo.conserto, 9));
        Assert.False(hold.AddItem(ItemTipo.conserto, 9));
    }
}
