/*
 * Jitters the object within 0.5 units of its starting local position. Shaking starts 0.1 seconds
 * after Start and then toggles on or off every 2 seconds; while off, the object keeps its last
 * offset.
 */
using UnityEngine;

public class ShankeController : MonoBehaviour
{
    Vector3 localPosition;
    bool shank;
    void Start()
    {
        localPosition = this.transform.localPosition;
        InvokeRepeating("ShankStateChange",0.1f ,2);
    }
    void ShankStateChange()
    {
        shank = !shank;
    }
    void Update()
    {
        if(shank)
        {
            this.transform.localPosition = localPosition + Random.insideUnitSphere * 0.5f;
        }
    }
}
