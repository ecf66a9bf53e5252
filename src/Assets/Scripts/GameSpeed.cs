/*
 * Holds the shared game speed that enemies and the spawner read, raises it on each physics step,
 * and scrolls this object's texture vertically in step with it. Other scripts reach it through
 * singleton, which is set in Start.
 */
using UnityEngine;

public class GameSpeed : MonoBehaviour
{
    public static GameSpeed singleton;
    [SerializeField]
    private float startSpeed;
    [SerializeField]
    private float speedAcceleration;
    private float currentSpeed;
    private float acceleration = 0;
    private float offset = 0;
    private Renderer backgroundRender;
    
    void Start()
    {
        singleton = this;
        currentSpeed = startSpeed;
        backgroundRender = GetComponent<Renderer>();
    }

    void FixedUpdate()
    {
        acceleration += speedAcceleration * Time.deltaTime;
        // The increment 0.0015 / acceleration + 0.0002 shrinks as acceleration grows, so the speed
        // climbs steeply at first and then almost linearly.
        currentSpeed += (0.0015f / acceleration) + 0.0002f;

        offset += currentSpeed * Time.deltaTime * 0.1f;

        backgroundRender.material.SetTextureOffset("_MainTex", new Vector2(backgroundRender.material.GetTextureOffset("_MainTex").x, offset));
    }

    public float GetSpeed()
    {
        return currentSpeed;
    }
}
