/*
 * Moves a projectile in a straight line at the velocity set once by Go, and destroys it after it
 * passes x 8.5.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Vector2 direction;
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if(transform.position.x > 8.5f)
            Destroy(gameObject);
    }

    public void Go(Vector2 direction, float speed)
    {
        this.direction = direction;
        this.speed = speed;

        // Turns the forward axis toward the travel direction before velocity is applied.
        transform.LookAt(transform.position + new Vector3(direction.x, direction.y, 0));
        GetComponent<Rigidbody2D>().velocity = direction * speed;
    }
}
