/*
 * Builds each scene's objects in code and gives the host a clock. Load sets Layout as the engine's
 * level hook, asks for the level and runs one frame; the end of that frame clears the old scene
 * and calls Layout with the new name. Run steps fixed frames, and Touch stands in for physics
 * contacts. The static fields point at the latest layout's objects, so after another load the old
 * ones are stale.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the part of Unity's scene files: lays out the objects of each scene the scripts load, with
/// the tags and Inspector fields they look up, blank objects standing for art and sound.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// 1/32 is exact in binary floating point, so summing frames adds no rounding drift.
    /// </summary>
    public const float deltaTime = 1 / 32f;
    public static GameObject player, gameplay, cart, cat, visao, vida, vencer, menu, data;
    public static GameObject[] ossos;

    /// <summary>Loads the level as a script would and runs the frame that lays it out.</summary>
    public static void Load(string level)
    {
        Engine.levelLoaded = Layout;
        Application.LoadLevel(level);
        Engine.Frame(deltaTime);
    }

    public static void Run(float seconds)
    {
        // The frame count rounds up: Run(0.1f) gives 3.2, so i goes 0 to 3, which is four frames
        // or 0.125 s. Run(0.01f) is always exactly one frame, and Run(1f) is 32.
        for (int i = 0; i < seconds / deltaTime; i++)
            Engine.Frame(deltaTime);
    }

    /// <summary>Sends the trigger contact that the physics would send to who.</summary>
    public static void Touch(GameObject who, GameObject other) =>
        who.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    /// <summary>
    /// Every object gets a Collider2D, so Touch always has one to pass, and x sets its starting
    /// position.
    /// </summary>
    public static GameObject New(string tag = "Untagged", float x = 0f)
    {
        var g = new GameObject { tag = tag };
        g.transform.position = new Vector3(x, 0, 0);
        g.AddComponent<Collider2D>();
        return g;
    }

    /// <summary>
    /// Prefab takes the bullet out of the scene, so tag searches find only the copies that
    /// Instantiate makes. doInimigo is always the opposite of doPlayer.
    /// </summary>
    public static GameObject Bullet(bool doPlayer)
    {
        var b = New("Bala");
        var bala = b.AddComponent<Bala>();
        bala.doPlayer = doPlayer;
        bala.doInimigo = !doPlayer;
        return Engine.Prefab(b);
    }

    static void Layout(string level)
    {
        // Level2 gets the same layout as Level1. Any name ending in "Menu", such as "Ante-Menu",
        // gets just a menu object, LevelSelect also gets a Data object, and any other name lays
        // out nothing.
        if (level == "Level1" || level == "Level2")
            Level1();
        else if (level == "LevelSelect" || level.EndsWith("Menu"))
        {
            menu = New();
            menu.AddComponent<Menu>().somClick = menu.AddComponent<AudioSource>();
            if (level == "LevelSelect")
            {
                data = New();
                data.AddComponent<Data>().valor = data.AddComponent<Text>();
                data.AddComponent<Propaganda>();
            }
        }
    }

    static void Level1()
    {
        New("MainCamera").AddComponent<Camera>();
        player = New("Player");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        var armas = player.AddComponent<Player>().Armas;
        // Three weapons start inactive and are named Arma0 to Arma2, matching their index in
        // Armas.
        for (int i = 0; i < 3; i++)
        {
            var arma = New();
            arma.SetActive(false);
            arma.AddComponent<Animator>();
            var a = arma.AddComponent<Arma>();
            a.bala = Bullet(true);
            a.spaw = arma.transform;
            armas.Add(new item { nome = "Arma" + i, modelo = arma });
        }

        gameplay = New("GameplayScript");
        var gp = gameplay.AddComponent<GamePlay>();
        gp.TxtOssos = New().AddComponent<Text>();
        gp.TxtVida = New().AddComponent<Text>();
        gp.FormPause = New();
        gp.FormPause.SetActive(false);
        gp.BtnPulo = New();
        // The particle prefabs are tagged by index, so spawning index 1 shows up as a "Particula1"
        // object.
        gp.Particulas = new[] { Engine.Prefab(New("Particula0")), Engine.Prefab(New("Particula1")) };
        gp.somPuloMaquina = gameplay.AddComponent<AudioSource>();
        gp.somItemColetado = gameplay.AddComponent<AudioSource>();
        gp.somDano = gameplay.AddComponent<AudioSource>();
        gp.somEscudo = gameplay.AddComponent<AudioSource>();
        gp.somPuloPlayer = gameplay.AddComponent<AudioSource>();
        gameplay.AddComponent<Data>();
        gameplay.AddComponent<Propaganda>();
        gameplay.AddComponent<Ads>();

        cart = New("Inimigo", 6f);
        var c = cart.AddComponent<Carrocinha>();
        c.Rachaduras = new[] { New(), New(), New(), New() };
        foreach (var rachadura in c.Rachaduras)
            rachadura.SetActive(false);
        c.Explosao = New();
        c.Explosao.SetActive(false);

        cat = New("Gato", 4f);
        cat.AddComponent<Animator>();
        cat.AddComponent<SpriteRenderer>();
        var g = cat.AddComponent<Gato>();
        g.Tiro = Bullet(false);
        g.saida = cat.transform;
        g.colisor = New();
        g.somCuspe = cat.AddComponent<AudioSource>();
        g.dificuldadeInimigo = Dificuldade.medio;
        visao = New();
        visao.AddComponent<Visao>().Gato = cat;

        // The six bones sit at x 1 to 6, the cat at 4, the health pickup at 5, the cart at 6 and
        // the win trigger at 9.
        ossos = new GameObject[6];
        for (int i = 0; i < ossos.Length; i++)
            ossos[i] = New("Osso", 1f + i);
        vida = New("Vida", 5f);
        vencer = New("Vencer", 9f);
    }
}
