/*
 * Moves an oncoming car along "AI Paths Reverse" at a random starting speed of 10 to 19. Speed
 * rises by 0.5 per second up to 80, and OnDie stops it.
 */
using UnityEngine;

public class ReverseAIController : MonoBehaviour
{
    PathMoveController _MoveController;
    void Start()
    {
        _MoveController = this.gameObject.AddComponent<PathMoveController>();
        _MoveController.PathName = "AI Paths Reverse";
        _MoveController.Speed = Random.Range(10, 20);
    }
    void Update()
    {
        _MoveController.Speed += Time.deltaTime * 0.5f;
        // Example: starting at 10, the car reaches the cap of 80 after 140 seconds.
        _MoveController.Speed = Mathf.Min(_MoveController.Speed, 80);
    }
    void OnDie()
    {
        _MoveController.enabled = false;
        this.enabled = false;
    }
}
