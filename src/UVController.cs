/*
 * Scrolls the renderer's main texture by setting its V offset to minus the real time since
 * startup, so the scroll ignores Time.timeScale.
 */
using UnityEngine;

public class UVController : MonoBehaviour
{
    Renderer _Renderer;
    void Start()
    {
        _Renderer = this.GetComponent<Renderer>();
    }
    void Update()
    {
        _Renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -Time.realtimeSinceStartup));
    }
}
