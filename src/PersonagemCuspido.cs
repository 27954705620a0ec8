using UnityEngine;

public class PersonagemCuspido : MonoBehaviour
{
    private Rigidbody2D _rigidBody;
    // Start is called before the first frame update
    void Start()
    {
        _rigidBody = GetComponent<Rigidbody2D>();

        // The integer Random.Range excludes the upper bound, so this is a one-time push of 0–49
        // horizontally and 0–99 vertically.
        _rigidBody.AddForce(
            new Vector2(Random.Range(0, 50), Random.Range(0, 100))
        );
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {

        // Removed once it falls into a "Destroy" trigger.
        if (collider.tag == "Destroy")
        {
            Destroy(gameObject);
        }
    }
}
