using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "TestScene" as the editor would hold it: the objects the scripts expect, with their
/// inspector values. Plain boxes and blank named sprites stand for the art.
/// </summary>
public static class TestScene
{
    /// <summary>Puts the scene in the build's list and loads it, as the engine does at start.</summary>
    public static void Start()
    {
        // The builder is registered before LoadScene, because the load looks the scene up by this
        // name.
        Engine.scenes["TestScene"] = Build;
        SceneManager.LoadScene("TestScene");
        // Engine.Frame builds a pending scene only at its end. The new objects get Awake and Start
        // on the next frame, which is the first one Program runs.
        Engine.Frame();
    }

    /// <summary>
    /// The position is set with z = 0. The parent is optional, and a child's position here stays as
    /// given rather than following the parent.
    /// </summary>
    static GameObject New(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        return g;
    }

    /// <summary>
    /// The engine only reports a trigger contact when one of the two colliders is a trigger and one
    /// of the two objects has a Rigidbody2D, so every box that must be touched needs that pairing.
    /// </summary>
    static GameObject Box(GameObject g, float width, float height, bool isTrigger = false)
    {
        Collider2D collider = g.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return g;
    }

    /// <summary>
    /// Each trigger name leads to a state of the same name. SetTrigger ignores any trigger that is
    /// not listed here.
    /// </summary>
    static Animator Animate(GameObject g, string entry, params string[] triggers)
    {
        Animator animator = g.AddComponent<Animator>();
        animator.runtimeAnimatorController.entry = entry;
        foreach (string trigger in triggers)
        {
            animator.runtimeAnimatorController.transitions[trigger] = trigger;
        }
        return animator;
    }

    static T Child<T>(GameObject parent, string name) where T : Component, new() => New(name, parent: parent).AddComponent<T>();

    /// <summary>
    /// The sprite carries only a name, which Status prints as the button and face.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>A member of a tribe, standing at waypoint index - 1 of its side's path (at the start point for 0).</summary>
    static GameObject Membro(VulcaoManager.Sacrificios tribo, float x, int waypointAtual)
    {
        // The object's name and tag are both the tribe's enum name. Its 0.4×0.4 box lets it touch
        // the jump zone.
        GameObject g = Box(New(tribo.ToString(), x, -2, tribo.ToString()), 0.4f, 0.4f);
        TriboManager membro = g.AddComponent<TriboManager>();
        membro.TriboSacrificio = tribo;
        membro.waypointAtual = waypointAtual;
        membro.DeadAnimationTriggers = new[] { "Morte" };
        // The horizontal push points toward the volcano: positive x for the left tribe, which
        // stands at negative x, and negative x for the right tribe.
        membro.ForcaPuloVulcao = new Vector2(tribo == VulcaoManager.Sacrificios.TriboEsquerda ? 150 : -150, 400);
        Animate(g, "Fila", "Morte");
        // Zero gravity keeps the waiting members still, because the engine's physics moves every
        // non-kinematic body.
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        return g;
    }

    /// <summary>One side: nine waypoints from x = 6 to 2 toward the volcano, the jump zone over the last two,
    /// the prefab at the start point and the line already waiting at the start, 2, 5 and 8.</summary>
    static GameObject Lado(GameManager gm, VulcaoManager.Sacrificios tribo, float lado)
    {
        // Waypoint i lies at x = lado·(6 − 0.5·i). For the right side that is 6, 5.5, …, 2 for i =
        // 0 to 8; the left side mirrors it at negative x.
        GameObject container = New("Waypoints" + tribo);
        for (int i = 0; i < 9; i++)
        {
            New("Waypoint" + i, lado * (6 - 0.5f * i), -2, parent: container).AddComponent<Waypoint>();
        }
        // The 1-wide box centred at x = lado·2 spans 1.5 to 2.5 on the right side, around
        // waypoints 7 and 8.
        Box(New("JumpZone", lado * 2, -2, "JumpZone"), 1, 1, true);
        for (int i = 0; i < 4; i++)
        {
            // Member 0 stands at the start point, 6.5, with waypointAtual 0. Member i ≥ 1 stands
            // at waypoint 3i − 1: member 1 at x = 5 with waypointAtual 3, member 2 at 3.5 with 6,
            // and member 3 at 2 with 9.
            Membro(tribo, i == 0 ? lado * 6.5f : lado * (6 - 0.5f * (3 * i - 1)), 3 * i);
        }
        // A fifth member becomes the side's prefab. It leaves the scene, so it gets no messages
        // and stays out of the lines.
        GameObject prefab = Engine.Prefab(Membro(tribo, 0, 0));
        if (lado < 0)
        {
            gm.TriboEsquerdaPrefab = prefab;
            // The start point lies half a unit beyond waypoint 0, at the same spot as member 0.
            gm.EsquerdaStartPoint = new Vector2(lado * 6.5f, -2);
        }
        else
        {
            gm.TriboDireitaPrefab = prefab;
            gm.DireitaStartPoint = new Vector2(lado * 6.5f, -2);
        }
        return container;
    }

    /// <summary>What the volcano throws out of its crater: it falls into Destroy.</summary>
    static GameObject Cuspido(string name)
    {
        // The object is tagged Cuspido, which Status counts as in the air. Gravity 0.3 lets it
        // fall slowly toward the Destroy box.
        GameObject g = Box(New(name, 0, 0, "Cuspido"), 0.4f, 0.4f);
        g.AddComponent<PersonagemCuspido>();
        g.AddComponent<Rigidbody2D>().gravityScale = 0.3f;
        return Engine.Prefab(g);
    }

    /// <summary>A spat-out member: kinematic until its controller enters "Destroy".</summary>
    static GameObject Recusado(string name)
    {
        GameObject g = Cuspido(name);
        // Physics skips kinematic bodies, so this copy does not fall.
        g.GetComponent<Rigidbody2D>().isKinematic = true;
        // The animator enters its entry state on Awake, and entering a state tells every behaviour
        // in its controller's list, so the added behaviour hears "Destroy" right away.
        Animate(g, "Destroy").runtimeAnimatorController.behaviours.Add(new SacrificioCuspidoBehavior());
        return g;
    }

    static void Build()
    {
        // The MainCamera tag lets Camera.main find this camera. Its position at the origin is the
        // one the click mapping uses.
        New("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        GameManager gm = New("GameManager").AddComponent<GameManager>();
        gm.ContainerWPEsquerda = Lado(gm, VulcaoManager.Sacrificios.TriboEsquerda, -1);
        gm.ContainerWPDireita = Lado(gm, VulcaoManager.Sacrificios.TriboDireita, 1);
        // The box spans x from −4 to 4 and y from −6.5 to −4.5, under the volcano, where falling
        // objects reach it.
        Box(New("Destroy", 0, -5.5f, "Destroy"), 8, 2, true);

        GameObject vulcao = New("Vulcao", 0, -1);
        VulcaoManager vm = vulcao.AddComponent<VulcaoManager>();
        vm.TimeIncrease = 1;
        vm.TimeDecrease = 2;
        Animate(vulcao, "Idle", "Zangado");
        var expressoes = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            expressoes[i] = Art("Expressao" + i);
        }
        // The volcano starts showing the last of the five expressions, index 4.
        vulcao.AddComponent<SpriteRenderer>().sprite = expressoes[4];
        vulcao.AddComponent<ExpressionController>().Expressions = expressoes;
        vm.TriboEsquerdaCuspido = Recusado("TriboEsquerdaCuspido");
        vm.TriboDireitaCuspido = Recusado("TriboDireitaCuspido");
        vm.Destrocos = Cuspido("Destrocos");

        GameObject audio = New("AudioManager");
        AudioManager am = audio.AddComponent<AudioManager>();
        am.lowIntensity = Child<AudioSource>(audio, "lowIntensity");
        am.mediumIntensity = Child<AudioSource>(audio, "mediumIntensity");
        am.highIntensity = Child<AudioSource>(audio, "highIntensity");
        am.gameOver = Child<AudioSource>(audio, "gameOver");
        am.intro = Child<AudioSource>(audio, "intro");
        // Only the intro source plays on Awake, which also prints its name.
        am.intro.playOnAwake = true;
        am.burningSound = Child<AudioSource>(audio, "burningSound");
        am.screamingSound = Child<AudioSource>(audio, "screamingSound");

        UIManager ui = New("UIManager").AddComponent<UIManager>();
        ui.musicOn = Art("musicOn");
        ui.musicOff = Art("musicOff");
        GameObject menu = New("Menu");
        ui.menuAnim = Animate(menu, "Idle", "play");
        // The box is centred at (0, 2) and is 3×1, so clicks that land from x −1.5 to 1.5 and y
        // 1.5 to 2.5 hit it.
        Box(New("PlayButton", 0, 2, parent: menu), 3, 1, true).AddComponent<PlayButton>();

        ui.gameplayCanvas = New("GameplayCanvas");
        // While the canvas is inactive, its children, the timer among them, get no messages at
        // all.
        ui.gameplayCanvas.SetActive(false);
        GameObject slider = New("Timer", parent: ui.gameplayCanvas);
        slider.AddComponent<Slider>();
        Timer timer = slider.AddComponent<Timer>();
        timer.maxTime = 10;
        timer.filter = 3;
        timer.interval = 6;
        timer.decreaseRate = 0.5f;
        timer.minFilter = 1;
        timer.fillArea = New("Fill Area", parent: slider);
        ui.ScoreGamePlay = Child<Text>(ui.gameplayCanvas, "Score");
        // The score text starts at "0", so Status has a score to print before play starts.
        ui.ScoreGamePlay.text = "0";
        ui.musicButtonGameplay = Child<Image>(ui.gameplayCanvas, "MusicButton");
        GameObject proximo = New("ProximoSacrificio", parent: ui.gameplayCanvas);
        Animate(proximo, "Idle");
        proximo.AddComponent<ProximoSacrificioController>().AnimacaoInicial = 2;
        // The tap hint has no parent and is active from the start.
        ui.tapUI = New("TapUI");

        ui.gameOver = New("GameOverCanvas");
        ui.gameOver.SetActive(false);
        ui.score = Child<Text>(ui.gameOver, "Score");
        ui.topScore = Child<Text>(ui.gameOver, "TopScore");
        // The top-score text starts as "TOP" and appears as the last field of Status.
        ui.topScore.text = "TOP";
        ui.musicButtonGameOver = Child<Image>(ui.gameOver, "MusicButton");

        ui.filaSacrificio = New("FilaSacrificio");
        // The queue object starts inactive, so its manager gets no Awake or Start until it is
        // activated.
        ui.filaSacrificio.SetActive(false);
        FilaSacrificioManager fila = ui.filaSacrificio.AddComponent<FilaSacrificioManager>();
        fila.PosicaoInicial = new Vector2(4, 4);
        fila.NumSacrificiosFila = 3;
        // The queue entries react only to the Proximo and Vez triggers.
        fila.TriboEsquerdaPrefab = Engine.Prefab(Animate(New("FilaEsquerda"), "Fila", "Proximo", "Vez").gameObject);
        fila.TriboDireitaPrefab = Engine.Prefab(Animate(New("FilaDireita"), "Fila", "Proximo", "Vez").gameObject);
    }
}
