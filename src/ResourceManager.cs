/*
 * Holds the game's audio clips, assigned in the Inspector, and exposes the instance through a
 * static property so other scripts can fetch clips.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour
{
    public static ResourceManager _ResourceManager { get; private set; }
    public AudioClip backgroundClip;
    public AudioClip countdownClip;
    public AudioClip bigCoinClip;
    public AudioClip normalCoinClip;

    public AudioClip btnClickClip;
    public AudioClip goClip;
    public AudioClip acceleratorClip;
    public AudioClip brakesClip;
    public AudioClip chooseCarClip;
    public AudioClip chooseCarErrorClip;
    public AudioClip crashClip;
    // Use this for initialization
    void Awake()
    {
        // Set in Awake so it is ready before other components' Start methods, such as
        // SceneManagerController's, read it.
        _ResourceManager = this;
    }
}
