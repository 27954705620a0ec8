/*
 * Moves one tribe member along its side's waypoint chain and throws it into the volcano. While the
 * member is outside the jump zone, each JumpPressed advances it StepsPorPulo waypoints, 0.1 s
 * apart, and Update glides it toward the current target. Once a JumpZone trigger has set Jumping,
 * the next press launches it with physics and reports its side to VulcaoManager. A Destroy-tagged
 * trigger then burns it and removes it from GameManager's list for its side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriboManager : MonoBehaviour
{
    public bool Jumping;
    /// <summary>
    /// Set after the launch so later presses are ignored and each member is sacrificed only once.
    /// </summary>
    private bool _jumped;

    public string[] DeadAnimationTriggers;
    public VulcaoManager.Sacrificios TriboSacrificio;
    public Vector2 ForcaPuloVulcao;

    private Animator _animator;
    private Rigidbody2D _rigidBody;

    private List<Transform> Waypoints;
    public int waypointAtual;

    
    private Transform targetWP;
    public int StepsPorPulo = 3;
    private float Smooth = 18f;

    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
        _rigidBody = GetComponent<Rigidbody2D>();

        

        if (TriboSacrificio == VulcaoManager.Sacrificios.TriboDireita)
        { 
            Waypoints = GameManager.Instance.WaypointsDireita;
        }
        else
        { 
            Waypoints = GameManager.Instance.WaypointsEsquerda;
        }

        
        
    }

    // Update is called once per frame
    void Update()
    {
        if (targetWP != null)
        {
            // At 60 frames per second with timeScale 3, deltaTime is 0.05, so the factor 18 × 0.05
            // = 0.9 covers nine tenths of the remaining distance each frame.
            transform.position = Vector2.Lerp(transform.position, targetWP.position, Smooth * Time.deltaTime);
        }
            
    }

    public void JumpPressed()
    {
        if (_jumped) {
            return;
        }
        if (Jumping)
        {
            // Clearing the target stops the glide, so gravity, force and spin decide the flight.
            targetWP = null;
            _rigidBody.gravityScale = 3;
            _rigidBody.AddForce(ForcaPuloVulcao);
            _rigidBody.angularVelocity = 150;
            if (DeadAnimationTriggers.Length > 0)
            {
                int randomIndex = Random.Range(0, DeadAnimationTriggers.Length);
                _animator.SetTrigger(DeadAnimationTriggers[randomIndex]);
            }
            VulcaoManager.Instance.Sacrificio(TriboSacrificio, gameObject);
            _jumped = true;
            
        }
        else
        {
           // Each coroutine takes one waypoint, so one press advances waypointAtual by
           // StepsPorPulo, 3 by default.
           for (int i = 0; i< StepsPorPulo; i++)
            {
                StartCoroutine(interpolarProximoWaypoint(i));
            }
        }
    }

    IEnumerator interpolarProximoWaypoint(int step)
    {
        yield return new WaitForSeconds(step * 0.1f);
        // A member that entered the jump zone walks no further.
        if (Jumping)
        {
            yield break;
        }
        targetWP = Waypoints[waypointAtual];
        
        waypointAtual++;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "JumpZone")
        {
            Jumping = true;
            targetWP = null;
        }

        if (collider.tag == "Destroy")
        {
            AudioManager.instance.PlayBurningSoundEffect();
            // Destroy takes effect after this frame, so gameObject is still valid for the list
            // removal below.
            Destroy(gameObject);
            if (TriboSacrificio == VulcaoManager.Sacrificios.TriboDireita)
            {
                GameManager.Instance.ListaDireita.Remove(gameObject);

            }
            else { 
                GameManager.Instance.ListaEsquerda.Remove(gameObject);
            }
        }

    }
}
