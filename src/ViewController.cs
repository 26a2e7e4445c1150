/*
 * Swaps a car's materials to _material while UserGameData.CheckLock reports its CarInfo.Type as
 * locked. Each child MeshRenderer's own material is saved first, and UnLock puts the saved
 * materials back.
 */
using UnityEngine;

public class ViewController : MonoBehaviour
{
    public Material _material;
    MeshRenderer[] _Render;
    Material[] materials;
    CarInfo _Info;
    void Start()
    {
        _Info = this.GetComponent<CarInfo>();
        _Render = this.GetComponentsInChildren<MeshRenderer>();
        materials = new Material[_Render.Length];
        for (int i = 0; i < _Render.Length; i++)
        {
            // Saved by index before any override, so UnLock restores each renderer's own material
            // even if it was never overridden.
            materials[i] = _Render[i].material;
        }
        if(UserGameData._UserGameData.CheckLock(_Info.Type))
        {
            for (int i = 0; i < _Render.Length; i++)
            {
                _Render[i].material = _material;
            }
        }
    }

    public void UnLock()
    {
        for (int i = 0; i < _Render.Length; i++)
        {
            _Render[i].material = materials[i];
        }
    }
}
