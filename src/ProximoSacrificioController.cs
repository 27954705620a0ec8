/*
 * Fires the nextAnimation trigger AnimacaoInicial times at startup, 0.1 s apart starting at once,
 * to move the figure to its first slot.
 */
using UnityEngine;

public class ProximoSacrificioController : MonoBehaviour
{
    public int AnimacaoInicial;
    private Animator _animator;
    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
        for (int i = 0; i < AnimacaoInicial; i++)
        {
            Invoke("nextAnimation", 0.1f * i);
        }
    }

    public void nextAnimation()
    {
        _animator.SetTrigger("nextAnimation");
    }

}
