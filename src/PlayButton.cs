/*
 * Starts the game when a left mouse click lands on this object's own 2D collider, and removes the
 * object when it touches a Destroy-tagged trigger.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);

            if (hit.collider != null && hit.collider.transform == this.gameObject.transform)
            {
                Debug.Log("Play");
                UIManager.instance.Play();
            }
        }
    }


    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Destroy")
        {
            Destroy(gameObject);
        }
    }
}
