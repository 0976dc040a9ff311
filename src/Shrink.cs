/*
 * Reduces the x and y scale by shrinkMultiplier per second, with no lower limit, so the scale
 * keeps falling past zero into negative values.
 */
using UnityEngine;

public class Shrink : MonoBehaviour {

    public float shrinkMultiplier;

	// Update is called once per frame
	void Update () {
        Vector3 shrinking = transform.localScale;
        shrinking.x -= Time.deltaTime * shrinkMultiplier;
        shrinking.y -= Time.deltaTime * shrinkMultiplier;

        transform.localScale = shrinking;
	}
}
