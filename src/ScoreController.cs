/*
 * Writes OneGameData.Score to a Text every frame. When an Animator is present, it sets
 * "TextUpdate" for 0.1 seconds each time the score differs from the last value seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour
{
    Animator _animation;

    Text _text;
    void Start()
    {
        _text = GetComponent<Text>();
        if (_text == null)
        {
            _text = gameObject.AddComponent<Text>();
        }
        _animation = GetComponent<Animator>();
    }
    /// <summary>
    /// Last score seen; starting at 0 means no pulse until the score first changes from 0.
    /// </summary>
    int score = 0;
    void Update()
    {
        _text.text = string.Format("{0}", OneGameData.Score);

        if (!_animation) return;
        if(score != OneGameData.Score)
        {
            _animation.SetBool("TextUpdate", true);
            score = OneGameData.Score;
            Invoke("TextUpdated", 0.1f);
        }
    }
    void TextUpdated()
    {
        _animation.SetBool("TextUpdate", false);
    }
}
