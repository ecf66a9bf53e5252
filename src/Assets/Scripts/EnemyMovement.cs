/*
 * Drives an enemy leftward, adds the shared GameSpeed value to its speed on each physics step,
 * spins it at a random rate, and destroys it past x -12.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    [SerializeField]
    private float speed;
    private Rigidbody2D rig;
    private float randomRotation;
    // Start is called before the first frame update
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();

        // Integer overload with an exclusive maximum: a whole rate from -10 to 9 degrees per
        // second.
        randomRotation = Random.Range(-10, 10);

        rig.velocity = new Vector2(-1, 0) * speed;
    }

    void FixedUpdate()
    {
        speed += GameSpeed.singleton.GetSpeed() * Time.deltaTime;
        rig.velocity = new Vector2(-1, 0) * speed;

        Rotate();
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x < -12)
            Destroy(gameObject);
    }

    /// <summary>
    /// Virtual; an override replaces the spin applied on each physics step.
    /// </summary>
    protected virtual void Rotate()
    {
        transform.Rotate(new Vector3(0, 0, 1) * randomRotation * Time.deltaTime);
    }
}
