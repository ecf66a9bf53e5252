/*
 * Scrolls the renderer's main texture sideways by adding speed times frame time to a running
 * offset on each physics step.
 */
using UnityEngine;

public class BackgroundOffset : MonoBehaviour
{
    [SerializeField]
    private float speed = 1;
    private float offset = 0;
    private Renderer backgroundRender;
    // Start is called before the first frame update
    void Start()
    {
        backgroundRender = GetComponent<Renderer>();
    }

    void FixedUpdate()
    {
        offset += speed * Time.deltaTime;

        // The current vertical offset is read back so only the horizontal part changes.
        backgroundRender.material.SetTextureOffset("_MainTex", new Vector2(offset, backgroundRender.material.GetTextureOffset("_MainTex").y));
    }
}
