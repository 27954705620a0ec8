/*
 * Reads the arrow keys, or takes the LeftCLick and RightClick calls, and drives both tribe
 * columns. Awake collects the members already in the scene by tag and builds the two waypoint
 * chains, which TriboManager instances read in their Start. Each press starts the Timer and tells
 * every live member of that side to jump or step forward. It then adds a fresh member at the
 * side's start point.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;


    public List<GameObject> ListaEsquerda;
    public List<GameObject> ListaDireita;

    public GameObject ContainerWPDireita;
    public GameObject ContainerWPEsquerda;

    

    public GameObject TriboEsquerdaPrefab;
    public GameObject TriboDireitaPrefab;


    public float touchInterval = 1.0f;
    private float timer;

    public Vector2 EsquerdaStartPoint;
    public Vector2 DireitaStartPoint;

    [HideInInspector]
    public List<Transform> WaypointsDireita;
    [HideInInspector]
    public List<Transform> WaypointsEsquerda;

    private void Awake()
    {
        // Time runs three times faster, which also speeds up every deltaTime-based motion and
        // every WaitForSeconds and Invoke delay in the game.
        Time.timeScale = 3;
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        ListaEsquerda = new List<GameObject>(GameObject.FindGameObjectsWithTag("TriboEsquerda"));
        ListaDireita  = new List<GameObject>(GameObject.FindGameObjectsWithTag("TriboDireita"));

        // GetComponentsInChildren also returns the container's own Transform first, so RemoveAt(0)
        // drops it and leaves only the child waypoints in hierarchy order.
        WaypointsDireita = new List<Transform>(ContainerWPDireita.GetComponentsInChildren<Transform>());
        WaypointsDireita.RemoveAt(0);

        WaypointsEsquerda = new List<Transform>(ContainerWPEsquerda.GetComponentsInChildren<Transform>());
        WaypointsEsquerda.RemoveAt(0); 


    }

    private void Update()
    {
        // Left wins if both arrows go down in the same frame.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            LeftCLick();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            RightClick();
        }
        

        timer += Time.deltaTime;

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void LeftCLick()
    {

        UIManager.instance.HideTapUI();

        Timer.instance.StartTimer();

        // Destroyed members compare equal to null in Unity, so this skips any that were burned but
        // are still listed.
        List<GameObject> tribosEsquerdaParaPular = ListaEsquerda.FindAll(p => p != null);
        foreach (GameObject tribo in tribosEsquerdaParaPular)
        {   
            tribo.SendMessage("JumpPressed", SendMessageOptions.DontRequireReceiver);
        }

        // The new member is added after the jump loop, so it does not react to the press that
        // spawned it.
        GameObject tribo2 = Instantiate(TriboEsquerdaPrefab,
                                        EsquerdaStartPoint,
                                        TriboEsquerdaPrefab.transform.rotation);
        ListaEsquerda.Add(tribo2);
    }
    public void RightClick()
    {

       Timer.instance.StartTimer();


        UIManager.instance.HideTapUI();

        List<GameObject> tribosDireitaParaPular = ListaDireita.FindAll(p => p != null );
        foreach (GameObject tribo in tribosDireitaParaPular)
        {
            tribo.SendMessage("JumpPressed", SendMessageOptions.DontRequireReceiver);
        }
        GameObject tribo2 = Instantiate(TriboDireitaPrefab,
                                        DireitaStartPoint,
                                        TriboDireitaPrefab.transform.rotation);
        ListaDireita.Add(tribo2);
      
    }

}
