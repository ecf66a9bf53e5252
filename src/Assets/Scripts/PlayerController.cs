/*
 * Moves the player with the Horizontal and Vertical axes inside fixed bounds, tilts it with
 * vertical input, and fires bullets on a timer. Enemies call GameOver through singleton, which
 * hands off to the HUD, spawns a death effect and removes the player.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController singleton;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float shootFrequency = 1;
    [SerializeField]
    private GameObject bulletPrefab;
    [SerializeField]
    private float bulletSpeed;
    [SerializeField]
    private GameObject deathEffect;
    private Animator anim;
    private float countTimeShoot;

    // Start is called before the first frame update
    void Start()
    {
        singleton = this;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        countTimeShoot += Time.deltaTime;

        if(countTimeShoot >= shootFrequency)
        {
            countTimeShoot = 0;
            Vector2 value = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

            // Bullets spawn one unit along the normalized vector (1, y) and fly that way; for
            // example, y = 1 gives the direction (0.71, 0.71).
            GameObject bullet = Instantiate(bulletPrefab, transform.position + new Vector3(1, value.y, 0).normalized, Quaternion.Euler(0, 0, 45 * value.y));
            bullet.GetComponent<Bullet>().Go(new Vector2(1, value.y).normalized, bulletSpeed);
        }
    }

    void FixedUpdate()
    {
        Vector2 value = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

        // Caps diagonal input at length 1.
        if(value.magnitude > 1)
            value = value.normalized;

        // Input past x ±8 or y ±4.2 is zeroed on that axis only, so the player can still slide
        // along an edge.
        if((transform.position.x <= -8 && value.x < 0) || (transform.position.x >= 8 && value.x > 0))
        {
            value.x = 0;
        }

        if((transform.position.y <= -4.2f && value.y < 0) || (transform.position.y >= 4.2f && value.y > 0))
        {
            value.y = 0;
        }

        transform.SetPositionAndRotation(transform.position, Quaternion.Euler(0, 0, 90 + 45 * value.y));
        transform.Translate(value * speed * Time.deltaTime, Space.World);

        // Backward input slows the animation less than forward input speeds it up: x = -1 gives
        // 0.5, 0 gives 1, and 1 gives 2.
        float acceleration = value.x < 0 ? 1 + (value.x / 2) : 1 + (value.x);

        if(anim)
        {
            anim.SetFloat("Acceleration", acceleration);
        }
    }

    public void GameOver()
    {
        HUD.singleton.GameOver();
        Instantiate(deathEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
