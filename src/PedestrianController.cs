/*
 * Moves a pedestrian along "Line Paths" at a random speed and adds a box collider so cars can hit
 * it. OnDie, sent by a colliding car, starts the death animation and stops both movement and this
 * script.
 */
using UnityEngine;

public class PedestrianController : MonoBehaviour
{
    PathMoveController _MoveController;
    Animator _Animator;

    void Start()
    {
        _MoveController = this.gameObject.AddComponent<PathMoveController>();
        _MoveController.PathName = "Line Paths";
        // Integer overload of Random.Range, so the speed is 5 to 9 inclusive.
        _MoveController.Speed = Random.Range(5, 10);

        BoxCollider box = this.gameObject.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1.5f, 0);
        box.size = new Vector3(1.5f, 3, 1);

        _Animator = this.GetComponent<Animator>();
        _Animator.SetFloat("Speed_f", 0.6f);
    }
    void OnDie()
    {
        _Animator.SetBool("Death_b", true);
        _MoveController.enabled = false;
        this.enabled = false;
    }
}
