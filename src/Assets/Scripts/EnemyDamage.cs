/*
 * Counts bullet hits on an enemy. Each bullet-tagged trigger contact costs one life, plays a
 * sound, shows a brief hit effect and removes the bullet. At zero life the enemy scores a point
 * through HUD.singleton and is destroyed with an effect. Contact with the Player ends the game
 * through PlayerController.singleton.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour
{
    [SerializeField]
    private int life = 15;
    [SerializeField]
    private GameObject hitEffect;
    [SerializeField]
    private GameObject destroyEffect;
    private AudioSource audioSource;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("bullet"))
        {
            life --;

            // Skipping replay keeps rapid hits from restarting the clip.
            if(!audioSource.isPlaying)
            {
                audioSource.Play();
            }

            Destroy(Instantiate(hitEffect, collision.transform.position, hitEffect.transform.rotation), 0.25f);

            Destroy(collision.gameObject);
            if(life <= 0)
            {
                HUD.singleton.AddScore(1);
                Destroy(Instantiate(destroyEffect, transform.position, destroyEffect.transform.rotation), 1);
                Destroy(gameObject);
            }
        }
        else if(collision.gameObject.CompareTag("Player"))
        {
            PlayerController.singleton.GameOver();
        }
    }
}
