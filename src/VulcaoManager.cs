/*
 * Judges each member that jumps into the volcano against the head of the sacrifice queue. A match
 * adds TimeIncrease to the Timer, raises Score and shows debris a second later. A mismatch removes
 * TimeDecrease, plays the angry animation and spits out a copy of the member.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class VulcaoManager : MonoBehaviour
{
    public GameObject TriboEsquerdaCuspido;
    public GameObject TriboDireitaCuspido;
    public GameObject Destrocos;

    /// <summary>
    /// FilaSacrificioManager casts 0 and 1 to this enum, so the order of the two values fixes which
    /// random parity means which side.
    /// </summary>
    public enum Sacrificios { TriboEsquerda, TriboDireita }
    public static VulcaoManager Instance;

    private Animator _animator;

    public float TimeIncrease;
    public float TimeDecrease;
    public int Score;
    // Start is called before the first frame update
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        _animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void Sacrificio(Sacrificios sacrificio, GameObject charSacrificio)
    {


        // The queue advances on every sacrifice, right or wrong, so a wrong member still uses up
        // the expected slot.
        Sacrificios proximo = FilaSacrificioManager.Instance.Proximo();

       
        if (sacrificio == proximo)
        {
            Timer.instance.IncreaseTimer(TimeIncrease);
            StartCoroutine(criaDestrocos());
            // aumenta score
            Score++;
            UIManager.instance.UpdateScore();
            
        }
        else
        {
            Timer.instance.DecreaseTimer(TimeDecrease);
            StartCoroutine(recusaSacrificio(sacrificio));   
        }
    }

    IEnumerator criaDestrocos()
    {
       yield return new WaitForSeconds(1f);
       // Like the spat copy, the debris appears where the prefab itself is placed.
       Instantiate(Destrocos);
    }
    IEnumerator recusaSacrificio(Sacrificios sacrificio)
    {
        _animator.SetTrigger("Zangado");

        if (sacrificio == Sacrificios.TriboDireita)
        {
            Instantiate(TriboDireitaCuspido);
        }
        else { 
            Instantiate(TriboEsquerdaCuspido);
        }
        yield return new WaitForSeconds(1);
    }




}
