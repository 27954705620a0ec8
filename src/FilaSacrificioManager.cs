/*
 * Keeps the queue of upcoming sacrifices, a random sequence of left and right tribe members, and
 * shows it as animated figures. Two queues run in step: the side values in ProximosSacrificios and
 * the matching Animators in ProximosSacrificiosObjetos are enqueued and dequeued together, so
 * their heads describe the same figure. Proximo pops the head for VulcaoManager to compare with
 * the member that jumped, refills the back with a new random figure and moves every shown figure
 * forward. DestruirFila removes the figures when time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FilaSacrificioManager : MonoBehaviour
{
    public GameObject TriboEsquerdaPrefab;
    public GameObject TriboDireitaPrefab;
    public Vector2 PosicaoInicial;

    public static FilaSacrificioManager Instance;

    public int NumSacrificiosFila;

    public Queue ProximosSacrificios;
    private Queue ProximosSacrificiosObjetos;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        ProximosSacrificios = new Queue();
        ProximosSacrificiosObjetos = new Queue();

        // Figures are created front of queue first; reversing puts the newest, at the back, at
        // index 0.
        List<GameObject> preencerFila = new List<GameObject>();
        for (int i = 0; i < NumSacrificiosFila; i++) {
            preencerFila.Add(CriaPersonagemInicial());
        }
        preencerFila.Reverse();
        

        for (int index = 0; index < preencerFila.Count; index++)
        {
            GameObject gameObj = preencerFila[index];
            Animator animator = gameObj.GetComponent<Animator>();

            // A figure at index i receives i Proximo triggers, 0.2 s apart, moving it i slots
            // forward. With three figures A, B, C created in that order, C gets none, B one and A
            // two, so the queue head ends furthest along.
            for (int i = 0; i < index; i++)
            {
                StartCoroutine(proximaAnimacao(animator, 0.2f * i));
            }

        }
    }

    IEnumerator proximaAnimacao(Animator animator, float time)
    {
        yield return new WaitForSeconds(time);

        animator.SetTrigger("Proximo");
    }

    public GameObject CriaPersonagemInicial()
    {

        int intRandom      = Random.Range(0, 999999);
        // An even draw gives 0 (TriboEsquerda) and an odd one 1 (TriboDireita). The drawn value
        // then reseeds Unity's shared generator, which changes every later Random call in the
        // game.
        VulcaoManager.Sacrificios randomChar = (VulcaoManager.Sacrificios) (intRandom % 2 == 0 ? 0 : 1);
        Random.seed = intRandom;

        GameObject personagemFila;
        if (randomChar == VulcaoManager.Sacrificios.TriboDireita) {
            personagemFila = Instantiate(TriboDireitaPrefab, PosicaoInicial, Quaternion.identity);
        } else { 
            personagemFila = Instantiate(TriboEsquerdaPrefab, PosicaoInicial, Quaternion.identity);
        }
        ProximosSacrificios.Enqueue(randomChar);

        ProximosSacrificiosObjetos.Enqueue(personagemFila.GetComponent<Animator>());
        return personagemFila;
    }

    public VulcaoManager.Sacrificios Proximo()
    {
        // Every shown figure steps forward, including the head that is destroyed just below.
        foreach (Animator animator in ProximosSacrificiosObjetos) { 
           animator.SetTrigger("Proximo");
        }

        // Dequeue throws InvalidOperationException on an empty queue, so NumSacrificiosFila must
        // be at least 1.
        VulcaoManager.Sacrificios atual = (VulcaoManager.Sacrificios) ProximosSacrificios.Dequeue();
        Animator animatorObje = (Animator)ProximosSacrificiosObjetos.Dequeue();
        Destroy(animatorObje.gameObject);


        int intRandom = Random.Range(0, 999999);
        VulcaoManager.Sacrificios randomChar = (VulcaoManager.Sacrificios)(intRandom % 2 == 0 ? 0 : 1);
        Random.seed = intRandom;

        GameObject personagemFila;
        if (randomChar == VulcaoManager.Sacrificios.TriboDireita)
        {
            personagemFila = Instantiate(TriboDireitaPrefab, PosicaoInicial, Quaternion.identity);
        }
        else
        {
            personagemFila = Instantiate(TriboEsquerdaPrefab, PosicaoInicial, Quaternion.identity);
        }
        ProximosSacrificios.Enqueue(randomChar);

        ProximosSacrificiosObjetos.Enqueue(personagemFila.GetComponent<Animator>());

        // After refilling, the new head is told it is its turn.
        Animator atualAnimator = (Animator)ProximosSacrificiosObjetos.Peek();
        atualAnimator.SetTrigger("Vez");

        return atual;

    }


    /// <summary>
    /// Destroys the object of each queued figure; Timer calls this when time runs out.
    /// </summary>
    public void DestruirFila() { 
        foreach (Animator animator in ProximosSacrificiosObjetos)
        {
            Destroy(animator.gameObject);
        }
    }
}
