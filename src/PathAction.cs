/*
 * Acts as a waypoint; the _nextPathAction links form the route PathMoveController follows, and the
 * route ends at null.
 */
using UnityEngine;

public class PathAction : MonoBehaviour {

	public PathAction _nextPathAction;
}
