/*
 * Hides every renderer on its object at start, so the object marks a position without being drawn.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class StageStartPosition : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        Renderer[] renderes = gameObject.GetComponents<Renderer>();
        foreach(Renderer render in renderes)
        {
            render.enabled = false;
        }
	}
}
