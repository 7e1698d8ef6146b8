using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules the jobs rest on; each starts in Level1 as
/// the example lays it out, runs frames and sends contacts as Unity would.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Scenes.Load("Level1");
        // The load frame only lays out the objects; this one frame, since 0.32 rounds up to one,
        // sends Start and the first Update.
        Scenes.Run(0.01f);
    }

    static GamePlay Gp => Scenes.gameplay.GetComponent<GamePlay>();
    static Player Pl => Scenes.player.GetComponent<Player>();
    static Animator Anim(GameObject g) => g.GetComponent<Animator>();
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    /// <summary>
    /// Tag searches see only active objects in the scene, so an inactive object also counts as
    /// gone.
    /// </summary>
    static bool Gone(GameObject g) => !GameObject.FindGameObjectsWithTag(g.tag).Contains(g);
    /// <summary>
    /// GetField gives null for a type with no such private field, so this throws
    /// NullReferenceException for any other component.
    /// </summary>
    static int Vida(Component c) => (int)c.GetType().GetField("vida", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
    static void Hit(GameObject who, GameObject other) => who.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });

    /// <summary>
    /// The extra frame lets the copied Bala get Start and one Update before the caller uses it.
    /// </summary>
    static GameObject Spawn(bool doPlayer)
    {
        var b = (GameObject)Object.Instantiate(Scenes.Bullet(doPlayer), new Vector3(), Quaternion.identity);
        Scenes.Run(0.01f);
        return b;
    }

    /// <summary>
    /// Saida is the gun's own transform at x 7, so its bullets appear at x 7, as WeaponFire checks.
    /// </summary>
    static Gungun Gun()
    {
        var gun = Scenes.New("Arma", 7f).AddComponent<Gungun>();
        gun.Saida = gun.transform;
        gun.bala = Scenes.Bullet(true);
        gun.somTiro = gun.gameObject.AddComponent<AudioSource>();
        return gun;
    }

    static GameObject Puppy()
    {
        var p = Scenes.New("Filhote");
        p.AddComponent<Animator>();
        p.AddComponent<FilhoteBomba>();
        Scenes.Run(0.01f);
        return p;
    }

    [Fact]
    public void Ads_ShowsAnAdEvery120Seconds()
    {
        int before = Advertisement.shown;
        // 119.9 s rounds up to 3837 frames of 1/32 s; the next 0.2 s adds 7 frames, crossing 120
        // s.
        Scenes.Run(119.9f);
        Assert.Equal(before, Advertisement.shown);
        Scenes.Run(0.2f);
        Assert.Equal(before + 1, Advertisement.shown);
    }

    [Fact]
    public void WeaponFire_ArmasAndGungun()
    {
        Pl.Armas[0].modelo.SetActive(true);
        Pl.Armas[1].modelo.SetActive(true);
        Scenes.Run(0.01f);
        Gp.Atirar();
        var anim = Anim(Pl.Armas[1].modelo);
        Assert.True(anim.GetBool("Tiro"));
        // Four frames (0.125 s) pass, then five more (0.156 s), so each active weapon's bullet is
        // expected between 0.125 s and 0.28 s after firing, two bullets for two weapons.
        Scenes.Run(0.1f);
        Assert.True(anim.GetBool("Normal") && !anim.GetBool("Tiro"));
        Assert.Equal(0, Count("Bala"));
        Scenes.Run(0.15f);
        Assert.Equal(2, Count("Bala"));

        var gun = Gun();
        gun.Atirar();
        Assert.True(gun.somTiro.isPlaying);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bala"), b => b.transform.position.x == 7f);
    }

    [Fact]
    public void PlayerBullet_MovesHurtsAndGoes()
    {
        var b = Spawn(true);
        Scenes.Run(1f);
        // 32 frames are exactly 1 s, so the bullet moves about one unit per second.
        Assert.Equal(1f, b.transform.position.x, 1);
        // With the spawn frame, 60 and then 7 more frames put its removal between about 2.9 s and
        // 3.1 s after Instantiate.
        Scenes.Run(1.85f);
        Assert.False(Gone(b));
        Scenes.Run(0.2f);
        Assert.True(Gone(b));

        Scenes.Touch(Spawn(true), Scenes.cart);
        Scenes.Touch(Spawn(true), Scenes.cat);
        // Spawn(false) runs first as the argument, then the player bullet is spawned and touches
        // it.
        Scenes.Touch(Spawn(true), Spawn(false));
        Assert.Equal(75, Vida(Scenes.cart.GetComponent<Carrocinha>()));
        Assert.Equal(78, Vida(Scenes.cat.GetComponent<Gato>()));
        Assert.Equal(1, Count("Particula0"));
        // 23 frames (0.72 s) are enough for the particle to go; of the bullets spawned here, one
        // is expected to remain.
        Scenes.Run(0.7f);
        Assert.Equal(0, Count("Particula0"));
        Assert.Equal(1, Count("Bala"));
    }

    [Fact]
    public void EnemyBullet_MovesLeftHurtsPlayerAndGoes()
    {
        var b = Spawn(false);
        // After one frame the enemy bullet is already left of its spawn point at 0.
        Assert.True(b.transform.position.x < 0);
        Scenes.Touch(b, Scenes.player);
        Assert.Equal(85, Pl.vida);
        Assert.True(Gp.somDano.isPlaying);
        Scenes.Touch(Spawn(false), Scenes.New("Escudo"));
        Assert.True(Gp.somEscudo.isPlaying);
        Scenes.Touch(Spawn(false), Scenes.ossos[0]);
        Scenes.Touch(Spawn(false), Spawn(true));
        Assert.Equal(1, Count("Particula0"));
        Scenes.Run(0.01f);
        // Five bullets were spawned in this test, and two are expected to survive the Destroys
        // queued by these contacts.
        Assert.Equal(2, Count("Bala"));
    }

    [Fact]
    public void BulletSolidContacts()
    {
        var destrutivel = Scenes.New("Destrutivel");
        var bloco = Scenes.New("Bloco");
        Hit(Spawn(true), destrutivel);
        Hit(Spawn(true), bloco);
        Hit(Spawn(false), Scenes.cart);
        // Particles are counted before any frame, since Instantiate adds them at once while
        // Destroy waits for a frame end.
        Assert.Equal(1, Count("Particula0"));
        Assert.Equal(2, Count("Particula1"));
        Scenes.Run(0.01f);
        Assert.True(Gone(destrutivel) && Gone(Scenes.cart) && !Gone(bloco));
        Assert.Equal(0, Count("Bala"));
    }

    [Fact]
    public void Cart_DrivesDrawsHurtsAndGoes()
    {
        // The copy starts at the origin and goes through the same Start and Update as the
        // original.
        var other = (GameObject)Object.Instantiate(Scenes.cart, new Vector3(), Quaternion.identity);
        float x = Scenes.cart.transform.position.x;
        Scenes.Run(1f);
        // 32 frames are exactly 1 s, so the cart drives left at 0.7 units per second.
        Assert.Equal(x - 0.7f, Scenes.cart.transform.position.x, 3);
        // These are only the boxes drawn in the last frame, from the cart and its copy.
        Assert.Equal(new[] { 100f, 100f, 100f, 100f }, GUI.boxes.Select(r => r.width));
        Scenes.Touch(Scenes.cart, Scenes.player);
        Scenes.cart.SendMessage("OnTriggerExit2D", Scenes.player.GetComponent<Collider2D>());
        Assert.Equal(30, Pl.vida);
        Scenes.Touch(other, Scenes.New("Escudo"));
        // 605 frames (18.906 s) and then 7 more put the original cart's removal between about 19.9
        // s and 20.1 s after the first Run.
        Scenes.Run(18.9f);
        Assert.True(Gone(other) && !Gone(Scenes.cart));
        Scenes.Run(0.2f);
        Assert.True(Gone(Scenes.cart));
    }

    [Fact]
    public void Cat_SpitsWhileSeeingFlashesAndDies()
    {
        var gato = Scenes.cat.GetComponent<Gato>();
        Scenes.Run(0.1f);
        Assert.True(Anim(Scenes.cat).GetBool("Parado"));
        gato.vendoPlayer = true;
        Scenes.Run(0.1f);
        Assert.True(Anim(Scenes.cat).GetBool("Atirando") && gato.somCuspe.isPlaying);
        Assert.NotEqual(0, Count("Bala"));
        gato.Dano(50);
        var sprite = Scenes.cat.GetComponent<SpriteRenderer>();
        Assert.Equal(Color.red, sprite.color);
        // 34 frames are 1.0625 s, so the red flash is expected to end within that time.
        Scenes.Run(1.05f);
        Assert.Equal(Color.white, sprite.color);
        gato.Dano(49);
        Scenes.Run(0.1f);
        Assert.True(Anim(Scenes.cat).GetBool("Morre") && !gato.colisor.activeSelf);
        // 61 more frames put the removal within about 2 s of the killing hit.
        Scenes.Run(1.9f);
        Assert.True(Gone(Scenes.cat));
    }

    [Fact]
    public void Visao_TellsTheCatOfThePlayer()
    {
        var gato = Scenes.cat.GetComponent<Gato>();
        var col = Scenes.player.GetComponent<Collider2D>();
        Scenes.visao.SendMessage("OnTriggerEnter2D", col);
        Assert.True(gato.vendoPlayer);
        // The exiting collider is the cart's, not the player's, and still clears the flag.
        Scenes.visao.SendMessage("OnTriggerExit2D", Scenes.cart.GetComponent<Collider2D>());
        Assert.False(gato.vendoPlayer);
        Scenes.visao.SendMessage("OnTriggerStay2D", col);
        Assert.True(gato.vendoPlayer);
    }

    [Fact]
    public void Cutscene_AimsTheCameraForSevenSeconds()
    {
        var cena = Scenes.New("Cena").AddComponent<Cutscene>();
        cena.Trageto = Scenes.cart;
        Scenes.Run(0.01f);
        cena.ChamarCena();
        Assert.Same(Scenes.cart, Gp.ProximoTrageto);
        Assert.True(Gp.Parado);
        // 221 frames (6.906 s), then 7 more (0.219 s), so the camera target goes back to the
        // player between about 6.9 s and 7.13 s.
        Scenes.Run(6.9f);
        Assert.Same(Scenes.cart, Gp.ProximoTrageto);
        Scenes.Run(0.2f);
        Assert.Same(Scenes.player, Gp.ProximoTrageto);
        Assert.True(Gone(cena.gameObject));
    }

    [Fact]
    public void Data_ShowsCountsAndWipesCoins()
    {
        // SetInt without Save is enough, because the stub reads the same in-memory table.
        PlayerPrefs.SetInt("valor", 7);
        Scenes.Load("LevelSelect");
        Scenes.Run(0.01f);
        var data = Scenes.data.GetComponent<Data>();
        Assert.Equal("7", data.valor.text);
        int ads = Advertisement.shown;
        data.ApagarSave();
        Assert.False(PlayerPrefs.HasKey("valor"));
        Assert.Equal(ads + 1, Advertisement.shown);

        // Once the key is deleted, a single bone saved by Salvar gives 0 + 1 = 1 coin.
        Scenes.Load("Level1");
        Scenes.Run(0.01f);
        Scenes.Touch(Scenes.player, Scenes.ossos[0]);
        Scenes.Run(0.01f);
        Scenes.gameplay.GetComponent<Data>().Salvar();
        Scenes.Run(0.01f);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("valor"));

        // Scenes lays out Level2 as a copy of Level1, so bone 0 is there again, and saving adds
        // one more to reach 2.
        Scenes.Load("Level2");
        Scenes.Run(0.01f);
        Scenes.Touch(Scenes.player, Scenes.ossos[0]);
        Scenes.Run(0.01f);
        Scenes.gameplay.GetComponent<Data>().Salvar();
        Assert.Equal(2, PlayerPrefs.GetInt("valor"));
    }

    [Fact]
    public void Escudo_HidesAfter20Seconds()
    {
        var escudo = Scenes.New("Escudo");
        escudo.AddComponent<Escudo>();
        // 637 frames (19.906 s) keep the shield, and 7 more (20.125 s) hide it.
        Scenes.Run(19.9f);
        Assert.True(escudo.activeSelf);
        Scenes.Run(0.2f);
        Assert.False(escudo.activeSelf);
    }

    [Fact]
    public void FilhoteBomba_WalksAndBlowsUpOnTriggers()
    {
        var p = Puppy();
        // 16 frames are exactly 0.5 s, so x above 0.4 means the puppy walks faster than 0.8 units
        // per second.
        Scenes.Run(0.5f);
        Assert.True(p.transform.position.x > 0.4f && Anim(p).GetBool("Frente"));
        Scenes.Touch(p, Scenes.cat);
        Assert.Equal(1, Count("Particula0"));
        Scenes.Run(0.01f);
        Assert.True(Gone(p) && !Gone(Scenes.cat));
        // 32 more frames: the cat it touched is expected to be removed within 1 s of the blast.
        Scenes.Run(1f);
        Assert.True(Gone(Scenes.cat));
        Scenes.Touch(Puppy(), Scenes.cart);
        Scenes.Run(0.01f);
        Assert.True(Gone(Scenes.cart) && Count("Filhote") == 0);
    }

    [Fact]
    public void FilhoteBomba_SolidContactRemovesTheCartAfterOneSecond()
    {
        var p = Puppy();
        Hit(p, Scenes.cart);
        Scenes.Run(0.01f);
        Assert.True(Gone(p) && !Gone(Scenes.cart));
        Scenes.Run(1f);
        Assert.True(Gone(Scenes.cart));
    }

    [Fact]
    public void Movement_Buttons()
    {
        Gp.TocarFrente();
        Scenes.Run(1f);
        // 32 frames are exactly 1 s, so the player walks at 0.8 units per second, and backwards at
        // the same speed.
        Assert.Equal(0.8f, Scenes.player.transform.position.x, 3);
        Assert.True(Anim(Scenes.player).GetBool("Frente"));
        Gp.LargarFrente();
        Scenes.Run(0.5f);
        Assert.Equal(0.8f, Scenes.player.transform.position.x, 3);
        Assert.True(Anim(Scenes.player).GetBool("Parado"));
        Gp.TocarTraz();
        Scenes.Run(0.5f);
        Assert.Equal(0.4f, Scenes.player.transform.position.x, 3);
        Assert.True(Anim(Scenes.player).GetBool("Traz"));
        Gp.LargarTraz();
        Scenes.Run(0.01f);
        Assert.True(Anim(Scenes.player).GetBool("Parado") && !Anim(Scenes.player).GetBool("Traz"));
    }

    [Fact]
    public void Jumps()
    {
        Gp.Pular();
        var anim = Anim(Scenes.player);
        Assert.True(Gp.somPuloPlayer.isPlaying && !Gp.BtnPulo.activeSelf && anim.GetBool("Pulando"));
        var body = Scenes.player.GetComponent<Rigidbody2D>();
        // The stub's Impulse adds the force to velocity as is, with no mass, so the jump force
        // reads directly as 2.
        Assert.Equal(2f, body.velocity.y);
        // Twelve frames (0.375 s) and then one more (0.406 s) bound the end of the jump; the
        // button returns one frame after that.
        Scenes.Run(0.37f);
        Assert.True(anim.GetBool("Pulando"));
        Scenes.Run(0.01f);
        Assert.True(anim.GetBool("Parado") && !anim.GetBool("Pulando") && !Gp.BtnPulo.activeSelf);
        Scenes.Run(0.01f);
        Assert.True(Gp.BtnPulo.activeSelf);

        Scenes.Touch(Scenes.player, Scenes.New("Arremessador"));
        Assert.True(Gp.somPuloMaquina.isPlaying);
        // The stub changes velocity only through what scripts set or add, so these are the
        // machines' exact values.
        Assert.Equal((2f, 5f), (body.velocity.x, body.velocity.y));
        Scenes.Touch(Scenes.player, Scenes.New("Foguete"));
        Assert.Equal(10f, body.velocity.y);
    }

    [Fact]
    public void Hud_ShowsBonesAndHealth_AndFiveBonesBringThePistol()
    {
        foreach (var osso in Scenes.ossos.Take(5))
            Scenes.Touch(Scenes.player, osso);
        Pl.Dano(20);
        Scenes.Run(0.01f);
        // 5 bones and 20 damage read ("5", "80") once a frame has refreshed the texts.
        Assert.Equal(("5", "80"), (Gp.TxtOssos.text, Gp.TxtVida.text));
        Assert.True(Pl.Armas[0].modelo.activeSelf);
    }

    [Fact]
    public void Camera_FollowsTheTarget()
    {
        var camera = GameObject.FindGameObjectWithTag("MainCamera");
        Scenes.player.transform.position = new Vector3(2f, 1f, 0);
        Scenes.Run(0.01f);
        // The camera takes the player's y in one frame, while x is smoothed.
        Assert.Equal(1f, camera.transform.position.y);
        Assert.InRange(camera.transform.position.x, 0.1f, 2f);
        Scenes.Run(1f);
        // After 32 frames the camera x settles at 2.5, half a unit ahead of the player's x of 2.
        Assert.Equal(2.5f, camera.transform.position.x, 2);
    }

    [Fact]
    public void PauseMenu()
    {
        Gp.PAUSAR();
        Assert.True(Gp.FormPause.activeSelf);
        Gp.PLAY();
        Assert.False(Gp.FormPause.activeSelf);
        Gp.MULTARTUDO();
        // The volume is static, so it stays at 0 in any later test.
        Assert.Equal(0f, AudioListener.volume);
        Gp.VOLTARMENU();
        Scenes.Run(0.01f);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void Pickups()
    {
        Pl.vida = 50;
        Scenes.Touch(Scenes.player, Scenes.vida);
        Scenes.Touch(Scenes.player, Scenes.ossos[0]);
        // 50 plus the pickup gives 80, so a health pickup adds 30.
        Assert.Equal((80, 1), (Pl.vida, Pl.ossosColetados));
        Assert.True(Gp.somItemColetado.isPlaying);
        var lata = Scenes.New("LataLixo");
        Scenes.Touch(Scenes.player, lata);
        Assert.True(Pl.Armas[1].modelo.activeSelf);
        var gun = Gun();
        Scenes.Touch(Scenes.player, gun.gameObject);
        Assert.True(gun.somTiro.isPlaying);
        Assert.Equal(1, Count("Particula0"));
        Scenes.Run(0.01f);
        Assert.True(Gone(Scenes.vida) && Gone(Scenes.ossos[0]) && Gone(lata) && !Gone(gun.gameObject));
        // The gun the player picked up is still there after 0.66 s (1 + 20 frames) and gone by
        // 1.06 s (13 more frames).
        Scenes.Run(0.6f);
        Assert.Equal(0, Count("Particula0"));
        Scenes.Run(0.4f);
        Assert.True(Gone(gun.gameObject));
    }

    [Fact]
    public void Death_RemovesThePlayerAndReloadsTheLevel()
    {
        var dog = Scenes.player;
        Gp.TocarFrente();
        Scenes.Touch(dog, Scenes.New("Agua"));
        Assert.Equal(0, Pl.vida);
        Scenes.Run(0.1f);
        Assert.True(Anim(dog).GetBool("Morre"));
        // TocarFrente was pressed, yet the dead player stays at x 0.
        Assert.Equal(0f, dog.transform.position.x);
        // 60 frames (1.875 s) after the first 0.125 s keep the old player; 7 more frames reload
        // the level, and Layout builds a new player object.
        Scenes.Run(1.85f);
        Assert.Same(dog, Scenes.player);
        Scenes.Run(0.2f);
        Assert.NotSame(dog, Scenes.player);
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void Win_SavesAndLoadsLevelSelect()
    {
        PlayerPrefs.SetInt("valor", 1);
        Scenes.Touch(Scenes.player, Scenes.vencer);
        Scenes.Run(0.05f);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        // A key already exists, so SalvarVitoria adds 5 to the saved 1, giving 6, as
        // Rule_DataSavesWithAndWithoutAKey traces.
        Assert.Equal("6", Scenes.data.GetComponent<Data>().valor.text);
    }

    [Fact]
    public void Menus_LoadTheirScenes()
    {
        var buttons = new (string, System.Action<Menu>)[]
        {
            ("Menu", m => m.AntiMenuJogar()), ("LevelSelect", m => m.MenuJogar()), ("Ante-Menu", m => m.MenuSair()),
            ("Level1", m => m.Level1()), ("Level2", m => m.Level2()), ("Level3", m => m.Level3()),
            ("Level4", m => m.Level4()), ("Level5", m => m.Level5()),
        };
        foreach (var (scene, press) in buttons)
        {
            // Load runs only the layout frame, so the menu script has no Start before the press.
            Scenes.Load("Menu");
            var menu = Scenes.menu.GetComponent<Menu>();
            press(menu);
            Assert.True(menu.somClick.isPlaying);
            Scenes.Run(0.01f);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        Scenes.Load("Ante-Menu");
        Scenes.menu.GetComponent<Menu>().AntiMenuSair();
        Assert.True(Application.quit);
    }

    [Fact]
    public void Spawner_CopiesModeloEverySixSeconds()
    {
        var spawner = Scenes.New().AddComponent<SpawnObjetos>();
        spawner.modelo = Engine.Prefab(Scenes.New("Modelo"));
        spawner.saida = spawner.transform;
        spawner.quantidadeSpawns = 2;
        // 189 frames (5.906 s), then 7 more (6.125 s) bring the first copy; 384 more frames reach
        // 18.125 s, past a third due time, yet quantidadeSpawns keeps the count at 2.
        Scenes.Run(5.9f);
        Assert.Equal(0, Count("Modelo"));
        Scenes.Run(0.2f);
        Assert.Equal(1, Count("Modelo"));
        Scenes.Run(12f);
        Assert.Equal(2, Count("Modelo"));
    }

    [Fact]
    public void Objeto_BobsEachSecond()
    {
        var o = Scenes.New();
        o.AddComponent<Objeto>();
        // 31 frames (0.969 s) leave y at 0, the frame at 1.0 s lifts it, and the next frame puts
        // it back, so the bob lasts one frame.
        Scenes.Run(0.95f);
        Assert.Equal(0f, o.transform.position.y);
        Scenes.Run(0.01f);
        Assert.True(o.transform.position.y > 0);
        Scenes.Run(0.01f);
        Assert.Equal(0f, o.transform.position.y, 4);
    }

    [Fact]
    public void MoveObject_MovesAndStops()
    {
        var mover = Scenes.New().AddComponent<moveObject>();
        mover.avancar = 2f;
        mover.voltar = 1f;
        mover.avance = true;
        Scenes.Run(0.25f);
        // 8 frames are exactly 0.25 s, so avancar 2 moves it 0.5; within 16 more frames it stops,
        // and voltar 1 moves it back 0.25 in 0.25 s.
        Assert.Equal(0.5f, mover.transform.position.x, 3);
        Scenes.Run(0.5f);
        Assert.False(mover.avance);
        float x = mover.transform.position.x;
        mover.volte = mover.avance = true;
        Scenes.Run(0.25f);
        Assert.Equal(x - 0.25f, mover.transform.position.x, 3);
    }

    [Fact]
    public void StanciarParticula_SpawnsAndRemoves()
    {
        Gp.StanciarParticula(1, Scenes.vida.transform, 0.5f);
        // Index 1 spawns a Particula1 at the health pickup's x of 5, with a life of 0.5 s: still
        // there after 15 frames (0.469 s), gone after 4 more (0.594 s).
        Assert.Single(GameObject.FindGameObjectsWithTag("Particula1"), p => p.transform.position.x == 5f);
        Scenes.Run(0.45f);
        Assert.Equal(1, Count("Particula1"));
        Scenes.Run(0.1f);
        Assert.Equal(0, Count("Particula1"));
    }

    [Fact]
    public void Rule_CartCracksFollowHealthAndExplodesAtOne()
    {
        Carrocinha cart = null;
        // Health 90, 60, 30, 5, then 70, 40, 10, 2: each band entered at both of its ends.
        foreach (var danos in new[] { new[] { 10, 30, 30, 25 }, new[] { 30, 30, 30, 8 } })
        {
            Scenes.Load("Level1");
            Scenes.Run(0.01f);
            cart = Scenes.cart.GetComponent<Carrocinha>();
            for (int i = 0; i < danos.Length; i++)
            {
                cart.DarDano(danos[i]);
                Scenes.Run(0.01f);
                // Exactly one crack is expected after each hit, with index 1, 2, 3, 3 in that
                // order.
                Assert.Equal(new[] { System.Math.Min(i + 1, 3) }, Enumerable.Range(0, 4).Where(k => cart.Rachaduras[k].activeSelf));
            }
            Assert.False(cart.Explosao.activeSelf);
        }
        // The second series leaves the cart at 2, so one more point brings it to 1, which sets off
        // the explosion; 10 frames (0.31 s) later the cart is gone.
        cart.DarDano(1);
        Scenes.Run(0.01f);
        Assert.True(cart.Explosao.activeSelf && !Scenes.cart.GetComponent<Collider2D>().enabled);
        Scenes.Run(0.3f);
        Assert.True(Gone(Scenes.cart));
    }

    [Fact]
    public void Rule_CatShotDelays()
    {
        foreach (var (dificuldade, delay) in new[] { (Dificuldade.facil, 2f), (Dificuldade.medio, 0.8f), (Dificuldade.dificil, 0.3f) })
        {
            // Load runs only the layout frame, so the cat's Start and its first spit come in the
            // first frame of Run.
            Scenes.Load("Level1");
            var gato = Scenes.cat.GetComponent<Gato>();
            gato.dificuldadeInimigo = dificuldade;
            gato.vendoPlayer = true;
            Scenes.Run(0.1f);
            Assert.Equal(1, Count("Bala"));
            Scenes.Run(delay - 0.1f);
            Assert.Equal(1, Count("Bala"));
            Scenes.Run(0.05f);
            Assert.Equal(2, Count("Bala"));
        }
    }

    [Fact]
    public void Rule_DataSavesWithAndWithoutAKey()
    {
        var data = Scenes.gameplay.GetComponent<Data>();
        PlayerPrefs.DeleteAll();
        data.moedas = 3;
        // With no key the first SalvarVitoria writes moedas, 3; with a key it adds 5 (8), Salvar
        // adds moedas (11), and after DeleteAll Salvar writes moedas again (3).
        data.SalvarVitoria();
        Assert.Equal(3, PlayerPrefs.GetInt("valor"));
        data.SalvarVitoria();
        Assert.Equal(8, PlayerPrefs.GetInt("valor"));
        data.Salvar();
        Assert.Equal(11, PlayerPrefs.GetInt("valor"));
        PlayerPrefs.DeleteAll();
        data.Salvar();
        Assert.Equal(3, PlayerPrefs.GetInt("valor"));
    }

    [Fact]
    public void Rule_BulletForBothSides_MovesRightAndRunsBothBranches()
    {
        var b = Spawn(true);
        // The bullet is made both the player's and the enemy's, so one touch on an enemy bullet
        // spawns two Particula0 objects.
        b.GetComponent<Bala>().doInimigo = true;
        Scenes.Run(0.25f);
        Assert.True(b.transform.position.x > 0.2f);
        Scenes.Touch(b, Spawn(false));
        Assert.Equal(2, Count("Particula0"));
    }

    [Fact]
    public void Rule_PlayerKeepsHealthWithin0To100()
    {
        Pl.vida = 150;
        Pl.ossosColetados = -2;
        Scenes.Run(0.01f);
        Assert.Equal((100, 0), (Pl.vida, Pl.ossosColetados));
        Pl.vida = 2;
        Scenes.Run(0.01f);
        Assert.Equal(2, Pl.vida);
        // Health 2 stays, but 1 is set to 0 in the next frame.
        Pl.vida = 1;
        Scenes.Run(0.01f);
        Assert.Equal(0, Pl.vida);
    }

    [Fact]
    public void Rule_WeaponsByBoneCount()
    {
        var armas = Pl.Armas.Select(a => a.modelo).ToArray();
        foreach (var (ossos, ativas) in new[] { (4, ""), (8, "0"), (19, "0"), (20, "2"), (30, "2"), (31, "2") })
        {
            // Weapon 1 is switched on by hand so that the result "2" shows 20 bones turning
            // weapons 0 and 1 off and weapon 2 on.
            if (ossos == 20)
                armas[1].SetActive(true);
            Pl.ossosColetados = ossos;
            Scenes.Run(0.01f);
            Assert.Equal(ativas, string.Concat(Enumerable.Range(0, 3).Where(i => armas[i].activeSelf)));
        }
    }
}
